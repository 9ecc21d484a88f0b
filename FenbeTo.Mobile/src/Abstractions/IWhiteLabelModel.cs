/*
 * Describes one build's branding and feature switches: which tabs and More-menu entries appear,
 * whether sessions can be delivered, a practice category, and the brand's name and legal links.
 */
namespace FenbeTo.Mobile.Abstractions
{
    public interface IWhiteLabelModel
    {
        bool ShowHome { get; set; }
        bool ShowSessions { get; set; }
        bool ShowPractices { get; set; }
        bool ShowEvents { get; set; }
        bool ShowMore { get; set; }
        bool CanDeliverSession { get; set; }
        bool IsMiniKickers { get; set; }
        bool ShowMoreParents { get; set; }
        bool ShowMorePayments { get; set; }
        bool ShowMoreInvoice { get; set; }
        bool ShowMoreLocation { get; set; }
        bool ShowMoreSquad { get; set; }

        /// <summary>
        /// Null when no category is set.
        /// </summary>
        int? SpecificPracticeCategory { get; set; }

        string WhitelabelName { get; set; }
        string TermsAndConditionsLink { get; set; }
        string PrivacyLink { get; set; }
    }
}
