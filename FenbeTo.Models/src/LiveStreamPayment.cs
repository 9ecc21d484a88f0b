/*
 * One user's payment for a LiveStream, with a paid flag, an optional paid date, a checkout session
 * ID and the add-ons that were bought.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class LiveStreamPayment
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        [ForeignKey("LiveStream")]
        public int LiveStreamID { get; set; }

        public LiveStream LiveStream { get; set; }

        [ForeignKey("User")]
        [MaxLength(128)]
        public string UserID { get; set; }

        public ApplicationUser User { get; set; }

        /// <summary>
        /// IsPaid and DatePaid are separate fields, and nothing in this class keeps them in step.
        /// </summary>
        public DateTime? DatePaid { get; set; }

        public bool IsPaid { get; set; }

        public string CheckoutSessionID { get; set; }

        /// <summary>
        /// AddonsBought is a single string, so any set of add-ons is packed into it in whatever
        /// format the writer uses.
        /// </summary>
        public string AddonsBought { get; set; }
    }
}
