/*
 * NewsLikes records one user's like of an article and when it happened.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class NewsLikes
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        /// <summary>
        /// Uses the same NewsID naming as NewsComments and is bound to NewsArticle by the
        /// attribute; no unique constraint here prevents duplicate likes.
        /// </summary>
        [ForeignKey("NewsArticle")]
        public int NewsID { get; set; }

        [ForeignKey("User")]
        public string UserID { get; set; }
        public DateTime DateLiked { get; set; }
        public NewsArticle NewsArticle { get; set; }
        public ApplicationUser User { get; set; }
    }
}
