/*
 * NewsComments stores one user's comment on an article, with a deletion flag kept on the row.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class NewsComments
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }

        /// <summary>
        /// The key column is NewsID while the navigation is NewsArticle; EF would not pair those
        /// names by convention, so the attribute links them.
        /// </summary>
        [ForeignKey("NewsArticle")]
        public int NewsID { get; set; }
        public string Body { get; set; }

        [ForeignKey("Author")]
        public string AuthorID { get; set; }
        public DateTime CommentDate { get; set; }
        public bool IsDeleted { get; set; }
        public ApplicationUser Author { get; set; }
        public NewsArticle NewsArticle { get; set; }
    }
}
