/*
 * Cool-down panel whose button handlers publish "EndSession" or "AwardPlayer" through
 * MessagingCenter, so subscribers act without referencing this view.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenbeTo.Mobile.Views.Sessions.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SessionCoolDownView : Grid
    {
        public SessionCoolDownView()
        {
            InitializeComponent();
        }

        private void EndSessionButton_Clicked(object sender, EventArgs e)
        {
            // Subscribers must use SessionCoolDownView as the sender type and this exact message
            // string, or they won't receive it.
            MessagingCenter.Send<SessionCoolDownView>(this, "EndSession");
        }

        private void AwardPlayerButton_Clicked(object sender, EventArgs e)
        {
            MessagingCenter.Send<SessionCoolDownView>(this, "AwardPlayer");
        }
    }
}
