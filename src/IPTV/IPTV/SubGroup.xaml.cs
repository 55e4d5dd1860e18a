/*
 * Shows the entries returned for a parent id and opens a ListVideo page for the tapped one. The
 * constructor binds the list to lstVideo, then starts an async load. The loaded entries are copied
 * into that collection on the main thread, so the bound view updates.
 */
using IPTV.Models;
using IPTV.Services;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IPTV
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubGroup : ContentPage
    {
        Service objService = new Service();
        ObservableCollection<Video> lstVideo = new ObservableCollection<Video>();
        ObservableCollection<Video> lstFilter = new ObservableCollection<Video>();
        public SubGroup(string PId, string Title)
        {
            InitializeComponent();
            page.Title = Title;

            // Binding happens before FillList, so the view picks up each later Add through the
            // observable collection.
            LVGroup.ItemsSource = lstVideo;
            FillList(PId);
        }
        protected override void OnAppearing()
        {

        }

        private async void FillList(string PId)
        {
            // ConfigureAwait(false) lets the continuation run off the UI thread, which is why the
            // collection is changed inside BeginInvokeOnMainThread.
            var lstPGroup = await objService.SubGroups(PId).ConfigureAwait(false);

            Device.BeginInvokeOnMainThread(() =>
            {
                lstVideo.Clear();
                for (int i = 0; i < lstPGroup.Count; i++)
                {
                    lstVideo.Add(lstPGroup[i]);
                }
            });
        }
       
        private async void LVGroup_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item == null)
            {
                return;
            }

            var content = (Video)e.Item;
            ((ListView)sender).SelectedItem = null;
            await Navigation.PushAsync(new ListVideo(content.Id, content.Group), true);
        }
    }
}
