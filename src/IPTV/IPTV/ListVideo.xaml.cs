/*
 * Shows the videos fetched for a given id and opens one when tapped. The constructor binds the
 * list view to a collection, and FillList then fills that collection from the service. OnAppearing
 * loads an interstitial ad each time the page shows. A tap shows that ad and then pushes the Play
 * page.
 */
using System;
using System.Collections.ObjectModel;
using IPTV.Services;
using IPTV.Models;
using Xamarin.Forms;
using System.Threading.Tasks;
using MarcTron.Plugin;

namespace IPTV
{
    public partial class ListVideo : ContentPage
    {
        Service objService = new Service();

        ObservableCollection<Video> lstVideo = new ObservableCollection<Video>();
        ObservableCollection<Video> lstFilter = new ObservableCollection<Video>();


        public ListVideo(string PId,string Title)
        {
            InitializeComponent();

            page.Title = Title;

            // The list is bound while still empty, so items added later by FillList appear without
            // rebinding.
            LVVideo.ItemsSource = lstVideo;

            FillList(PId);
        }

        protected override void OnAppearing()
        {
            CrossMTAdmob.Current.LoadInterstitial("YOUR_INTERSTITIAL_AD_UNIT_ID");
        }


        async void FillList(string PId)
        {
            // ConfigureAwait(false) lets the rest run off the UI thread, which is why the
            // collection is changed on the main thread.
            var result = await objService.GetVideoList(PId).ConfigureAwait(false);

            Device.BeginInvokeOnMainThread(() =>
            {
                lstVideo.Clear();

                for (int i = 0; i < result.Count; i++)
                {
                    lstVideo.Add(result[i]);
                }
            });
        }

        async void LVVideo_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // ItemTapped can deliver a null item, and it is ignored here.
            if (e.Item == null)
            {
                return;
            }

            Video obj = (Video)e.Item;

                ((ListView)sender).SelectedItem = null;

                // Shows the interstitial loaded in OnAppearing before opening the Play page.
                CrossMTAdmob.Current.ShowInterstitial();

                await Navigation.PushAsync(new Play(obj), true);
        }
    }
}
