using System;
using System.Linq;

namespace FenbeTo.DTO.Shared
{
    public class InvoiceRecipientDTO: BaseDTO
    {
        /// <summary>
        /// <para>1) The InvoiceRecipient's ID</para>
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// <para>1) The ID of the invoice that the recipient is supposed to pay</para>
        /// </summary>
        public int InvoiceID { get; set; }

        /// <summary>
        /// <para>1) The ID of the user that must pay the invoice - The recipient</para>
        /// </summary>
        public string RecipientID { get; set; }

        /// <summary>
        /// <para>1) The amount the recipient is supposed to pay for the particular assigned invoice</para>
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// <para>1) The status of the invoice recipient - this is to account for payment states</para>
        /// </summary>
        public Core.InvoiceState Status { get; set; }
        
        /// <summary>
        /// <para>1) The person paying the invoice</para>
        /// <para>2) This is mostly used when the recipient does not claim the squad funds</para>
        /// </summary>
        public string PaidByID { get; set; }

        /// <summary>
        /// <para>1) The date the invoice was received by the invoice recipient</para>
        /// </summary>
        public DateTime DateReceived { get; set; }

        /// <summary>
        /// <para>1) This date indicates when the invoice was transacted 
        /// through Stripe and payment was recieved, otherwise indicates that 
        /// an offline payment or payment on campus was made.</para>
        /// <para>2) If left null, the invoice is still unpaid.</para>
        /// </summary>
        public DateTime? DatePaid { get; set; }

        /// <summary>
        /// <para>1) We store a little amount of the card used in case of 
        /// payment - used for record keeping</para>
        /// </summary>
        public string Last4Digit { get; set; }

        /// <summary>
        /// <para>1) The ID of the transaction from the Stripe API that gave 
        /// permission for the payment was made.</para>
        /// </summary>
        public string TransactionID { get; set; }

        /// <summary>
        /// <para>* 	NAME: StripeInvoiceID</para>
        /// <para>* 	SCOPE:  Public</para>
        /// <para>* 	TYPE: VALUE/DATA</para>
        /// <para>* 	VALUE REQUIRED: Yes</para>
        /// <para>* 	VALUE TYPE: String</para>
        /// <para>* 	PURPOSE: Stores the (encrypted) id generated in Stripe for an invoice</para>
        /// </summary>
        public string StripeInvoiceID { get; set; }

        /// <summary>
        /// <para>* 	NAME: StripeInvoiceURL</para>
        /// <para>* 	SCOPE:  Public</para>
        /// <para>* 	TYPE: VALUE/DATA</para>
        /// <para>* 	VALUE REQUIRED: Yes</para>
        /// <para>* 	VALUE TYPE: String</para>
        /// <para>* 	PURPOSE: Stores the url generated in Stripe for an invoice</para>
        /// </summary>
        public string StripeInvoiceURL { get; set; }

        /// <summary>
        /// <para>1) Indicates whether the recipient's card is charged automatically</para>
        /// </summary>
        public bool AutoChargeCard { get; set; }
        
        /// <summary>
        /// <para>1) Gets the invoice "Name" property that will assist with data consistency</para>
        /// </summary>
        public string InvoiceName { get; set; }

        /// <summary>
        /// <para>1) Gets the invoice "ShortDescription" property that will assist with data consistency</para>
        /// </summary>
        public string InvoiceShortDescription { get; set; }

        /// <summary>
        /// <para>1) Gets the invoice "Notes" property that will assist with data consistency</para>
        /// </summary>
        public string InvoiceNotes { get; set; }

        /// <summary>
        /// <para>1) Gets the invoice "Amount" property that will assist with data consistency</para>
        /// </summary>
        public decimal InvoiceAmount { get; set; }

        /// <summary>
        /// <para>1) Gets the invoice "IsActive" property that will assist with data consistency</para>
        /// </summary>
        public bool InvoiceIsActive { get; set; }
        
        /// <summary>
        /// <para>1) Gets the invoice "AuthorID" property that will assist with data consistency</para>
        /// </summary>
        public string InvoiceAuthorID { get; set; }

        /// <summary>
        /// <para>1) Gets the invoice "DateCreated" property that will assist with data consistency</para>
        /// </summary>
        public DateTime InvoiceDateCreated { get; set; }

        /// <summary>
        /// <para>1) Gets the invoice "NumberOfDaysDue" property that will assist with data consistency</para>
        /// </summary>
        public int InvoiceNumberOfDaysDue { get; set; }

        /// <summary>
        /// <para>1) Gets the invoice "AcademyID" property that will assist with data consistency</para>
        /// </summary>
        public int InvoiceAcademyID { get; set; }

        /// <summary>
        /// <para>1) Gets the invoice "IsRecurring" property that will assist with data consistency</para>
        /// </summary>
        public bool InvoiceIsRecurring { get; set; }
        
        /// <summary>
        /// <para>1) Gets the invoice "LengthInMonths" property that will assist with data consistency</para>
        /// </summary>
        public int InvoiceLengthInMonths { get; set; }

        /// <summary>
        /// <para>1) Gets the invoice "DayOfTheMonth" property that will assist with data consistency</para>
        /// </summary>
        public int InvoiceDayOfTheMonth { get; set; }

        /// <summary>
        /// <para>1) Gets the invoice "EntireSquad" property that will assist with data consistency</para>
        /// </summary>
        public bool InvoiceEntireSquad { get; set; }

        /// <summary>
        /// <para>1) Gets the invoice "SquadID" property that will assist with data consistency</para>
        /// </summary>
        public int? InvoiceSquadID { get; set; }
 
        /// <summary>
        /// <para>DATA TYPE: String</para>
        /// <para>PURPOSE: Holds a copy of the FirstName of the user who should 
        /// recieve the invoice</para>
        /// <para>- This value was added for data consistency</para>
        /// </summary>
        public string RecipientFirstName { get; set; }

        /// <summary>
        /// <para>DATA TYPE: String</para>
        /// <para>PURPOSE: Holds a copy of the LastName of the user who should 
        /// recieve the invoice</para>
        /// <para>- This value was added for data consistency</para>
        /// </summary>
        public string RecipientLastName { get; set; }

        /// <summary>
        /// <para>DATA TYPE: String</para>
        /// <para>PURPOSE: Holds a copy of the profile image of the user who should 
        /// recieve the invoice</para>
        /// <para>- This value was added for data consistency</para>
        /// </summary>
        public string RecipientImageURL { get; set; }
    }
}
