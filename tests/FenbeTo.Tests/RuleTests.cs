/*
 * Checks two UI rules that only work once the Xamarin.Forms platform is running, so each test
 * first starts the shared app host and makes its assertions on the UI thread through app.Ui. One
 * test maps invoice states to payment views. The other attaches required-field validation
 * behaviors to two entries that share one group. It then checks the group's validity and the error
 * label after each edit.
 */
using System.Threading.Tasks;
using FenbeTo.DTO.Core;
using FenbeTo.Mobile.Behaviors;
using FenbeTo.Mobile.Controls;
using FenbeTo.Mobile.Converters;
using FenbeTo.Mobile.Resources;
using FenbeTo.Mobile.Validators.Implementations;
using FenbeTo.Mobile.Views.Common;
using Xunit;

namespace FenbeTo.Tests
{
    /// <summary>Rules the pages rest on that need the Xamarin.Forms platform the app runs on.</summary>
    [Collection("app")]
    public class RuleTests
    {
        /// <summary>
        /// xUnit injects the AppHost from the "app" collection fixture, so this instance is shared
        /// with the other classes in that collection.
        /// </summary>
        readonly AppHost app;

        public RuleTests(AppHost app) => this.app = app;

        [Fact]
        public void InvoiceState_ShowsPaidForPaidOrChargedElseAwaiting()
        {
            app.Launch();
            // The converter returns view objects, so the platform is started first and Convert is
            // only called inside app.Ui.
            var converter = new InvoiceStateConverter();
            app.Ui(() =>
            {
                Assert.IsType<PaidPayment>(converter.Convert(InvoiceState.Paid, null, null, null));
                Assert.IsType<PaidPayment>(converter.Convert(InvoiceState.Charged, null, null, null));
                // Paid and Charged both give the paid view, and Pending is the case checked for
                // the awaiting view.
                Assert.IsType<AwaitingPayment>(converter.Convert(InvoiceState.Pending, null, null, null));
            });
        }

        [Fact]
        public void ValidationGroup_IsValidOnlyWhenEveryRequiredFieldIsFilled()
        {
            app.Launch();
            app.Ui(async () =>
            {
                var group = new ValidationGroupBehavior();
                var name = new AccountEntry();
                var email = new AccountEntry();
                foreach (var entry in new[] { name, email })
                {
                    // Each behavior validates the entry's EntryValue and reports into the same
                    // group, so IsValid needs both entries to pass.
                    var behavior = new ValidationBehavior { PropertyName = nameof(AccountEntry.EntryValue), Group = group };
                    behavior.Validators.Add(new RequiredValidator());
                    entry.Behaviors.Add(behavior);
                }

                name.EntryValue = "Kate";
                await group.Update();
                Assert.False(group.IsValid);
                // The unfilled entry shows the FieldRequired text as its label.
                Assert.Equal(AppResources.FieldRequired, email.LabelName);

                // A value made only of spaces still counts as missing, so the group stays invalid.
                email.EntryValue = "   ";
                await group.Update();
                Assert.False(group.IsValid);

                email.EntryValue = "kate@example.org";
                await group.Update();
                Assert.True(group.IsValid);
                // Once the entry passes, its label is reset to an empty string.
                Assert.Equal("", email.LabelName);
                return true;
            });
        }
    }
}
