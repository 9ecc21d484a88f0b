/*
 * NewsArticle stores one academy article with its author, status, content and media, and gathers
 * its comments and likes through NewsComments and NewsLikes. CommentCount and LikeCount are stored
 * counters apart from those collections. Code that adds or removes comments or likes must update
 * them as well for the two to agree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class NewsArticle
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        public string Headline { get; set; }
        public string Extract { get; set; }
        /// <summary>
        /// Free text describing Body; nothing here checks it.
        /// </summary>
        public string Encoding { get; set; }
        public string Body { get; set; }
        public DateTime DatePublished { get; set; }

        [ForeignKey("Author")]
        public string AuthorID { get; set; }

        [ForeignKey("Academy")]
        public int AcademyID { get; set; }
        public string SourceURL { get; set; }

        /// <summary>
        /// Required link to a NewsStatus lookup row; the attribute names the navigation below.
        /// </summary>
        [ForeignKey("NewsStatus")]
        public int NewsStatusID { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime DateModified { get; set; }
        /// <summary>
        /// Tags are held in one string, not in a related table.
        /// </summary>
        public string Tags { get; set; }
        public string ImageURL { get; set; }
        public string VideoURL { get; set; }
        public int CommentCount { get; set; }
        public int LikeCount { get; set; }
        public string ShareLink { get; set; }
        public bool IsAcademyWide { get; set; }

        public Academy Academy { get; set; }
        public ApplicationUser Author { get; set; }
        public NewsStatus NewsStatus { get; set; }
        public ICollection<NewsComments> NewsComments { get; set; }
        public ICollection<NewsLikes> NewsLikes { get; set; }
    }
}
