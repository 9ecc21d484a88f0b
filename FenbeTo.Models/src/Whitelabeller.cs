/*
 * Maps one white-label tenant, with a default flag and its push-notification, email and payment
 * settings, all stored as plain string columns.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class Whitelabeller
    {
        /// <summary>
        /// With no Key attribute, Entity Framework uses the property named ID as the key by
        /// convention.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        public string Name { get; set; }
        public bool IsDefault { get; set; }
        public string PushNotificationConnectionString { get; set; }
        public string PushNotificationHubPath { get; set; }
        public string SendgridApiKey { get; set; }
        public string StripeSecretKey { get; set; }
        public string StripePublishableKeey { get; set; }
        public string StripeSignature { get; set; }
        public string StripeConnectSignature { get; set; }
    }
}
