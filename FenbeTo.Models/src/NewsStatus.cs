/*
 * NewsStatus is a named lookup that each NewsArticle references through its required NewsStatusID,
 * and the collection lists those articles.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class NewsStatus
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        public string Name { get; set; }
        public ICollection<NewsArticle> NewsArticles { get; set; }
    }
}
