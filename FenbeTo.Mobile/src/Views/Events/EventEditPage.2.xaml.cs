/*
 * Declares the event editing page as a Xamarin.Forms content page whose XAML is compiled at build
 * time.
 */
using FenbeTo.DTO.Events;
using FenbeTo.Mobile.Constants;
using FenbeTo.Mobile.Models.Chapter;
using FenbeTo.Mobile.Models.Event;
using FenbeTo.Mobile.Services;
using FenbeTo.Mobile.Services.Chapters;
using FenbeTo.Mobile.Services.Events;
using FenbeTo.Mobile.Wrappers;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using Plugin.Media;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Events
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventEditPage : ContentPage
    {
        public EventEditPage()
        {
            // Builds the controls declared in XAML; it must run before any code reads them.
            InitializeComponent();
        }
    }
}
