/*
 * Attaches to a Syncfusion SfListView and keeps a reference to it, so that a click handler can
 * scroll that list to the vertical offset held by a scroll view field.
 */
using System;
namespace FenbeTo.Mobile.Behaviors
{
    public class Behavior : Xamarin.Forms.Behavior<Syncfusion.ListView.XForms.SfListView>
    {

        Syncfusion.ListView.XForms.ExtendedScrollView scrollview;
        Syncfusion.ListView.XForms.SfListView ListView;

        protected override void OnAttachedTo(Syncfusion.ListView.XForms.SfListView bindable)
        {
            // Stored here so the click handler can reach the list later; it stays null until the
            // behavior is attached.
            ListView = bindable;
            base.OnAttachedTo(bindable);
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            ListView.ScrollTo(scrollview.ScrollY, false);
        }

        protected override void OnDetachingFrom(Syncfusion.ListView.XForms.SfListView bindable)
        {
            base.OnDetachingFrom(bindable);
        }
    }
}
