/*
 * Stores one support message with its subject, body, optional image URL and entry date. AuthorID
 * links it to its author, and ForeignKey ties that ID to the Author navigation.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class Support
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public int ID { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        [ForeignKey("Author")]
        public string AuthorID { get; set; }
        public DateTime DateEntered { get; set; }
        public string ImageURL { get; set; }

        public ApplicationUser Author { get; set; }
    }
}
