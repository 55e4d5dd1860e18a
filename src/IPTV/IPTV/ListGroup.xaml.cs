/*
 * Shows a list of video groups that is reloaded from the service each time the page appears, and
 * opens a deeper page when a group is tapped. Fetched groups are copied into the observable
 * collection bound to the list view. A tapped group with HasSub equal to 1 opens SubGroup, and any
 * other group opens ListVideo, each given the group's Id and Group.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using IPTV.Services;
using IPTV.Models;

namespace IPTV
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListGroup : ContentPage
    {
        private Service objService = new Service();
        ObservableCollection<Models.Video> lstGroup = new ObservableCollection<Models.Video>();
        public ListGroup()
        {
            InitializeComponent();
            LVGroup.ItemsSource = lstGroup;
        }

        protected override void OnAppearing()
        {
            FillGroup();
        }

        private async void FillGroup()
        {
            // ConfigureAwait(false) lets the rest of the method run off the UI thread, so the
            // bound collection is changed only inside BeginInvokeOnMainThread.
            List<Video> lstGroups = await objService.GetGroupList().ConfigureAwait(false);
            Device.BeginInvokeOnMainThread(() =>
            {
                // Clearing first stops repeated OnAppearing calls from appending duplicate groups.
                lstGroup.Clear();

                for (int i = 0; i < lstGroups.Count; i++)
                {
                    lstGroup.Add(lstGroups[i]);
                }
            });
        }

        async void LVGroup_ItemTapped(Object sender, ItemTappedEventArgs e)
        {
            if (e.Item == null)
            {
                return;
            }
            Models.Video objData = (Models.Video)e.Item;
            ((ListView)sender).SelectedItem = null;
            if (objData.HasSub == 1)
            {
                await Navigation.PushAsync(new SubGroup(objData.Id, objData.Group));
            }
            else
            {
                await Navigation.PushAsync(new ListVideo(objData.Id, objData.Group));
            }
        }
    }
}
