/*
 * Supplies the Android build's branding and feature switches to shared code through
 * IWhitelabelService. The service builds one WhiteLabelModel in its constructor, with practices
 * hidden and the home, sessions, events, session delivery, messages and more tabs enabled. The
 * other properties keep their initializers, so the More-section switches start true, IsMiniKickers
 * starts false and SpecificPracticeCategory starts null.
 */
using FenbeTo.Mobile.Abstractions;

namespace FenbeTo.Mobile.Droid.Platform
{
    public class WhitelabelService : IWhitelabelService
    {
        public WhitelabelService()
        {
            WhiteLabel = new WhiteLabelModel()
            {
                ShowHome = true,
                ShowSessions = true,
                ShowPractices = false,
                ShowEvents = true,
                CanDeliverSession = true,
                ShowMessages = true,
                ShowMore = true,

            };
        }

        /// <summary>
        /// Has a public setter, so the whole model can be replaced after construction.
        /// </summary>
        public IWhiteLabelModel WhiteLabel { get; set; }
    }

    public class WhiteLabelModel : IWhiteLabelModel
    {
        public bool ShowHome { get; set; }

        public bool ShowSessions { get; set; }

        public bool ShowPractices { get; set; } = false;

        public bool CanDeliverSession { get; set; }

        public bool ShowMessages { get; set; }

        public bool ShowEvents { get; set; }

        public bool ShowMore { get; set; }

        public int? SpecificPracticeCategory { get; set; }

        public bool IsMiniKickers { get; set; }
        public bool ShowMoreParents { get; set; } = true;

        public bool ShowMorePayments { get; set; } = true;

        public bool ShowMoreInvoice { get; set; } = true;

        public bool ShowMoreLocation { get; set; } = true;

        public bool ShowMoreSquad { get; set; } = true;

        public string WhitelabelName { get; set; } = "FenbeTo";

        public string TermsAndConditionsLink { get; set; } = "https://thefenbeto.example/terms";

        public string PrivacyLink { get; set; } = "https://thefenbeto.example/privacy";
    }
}
