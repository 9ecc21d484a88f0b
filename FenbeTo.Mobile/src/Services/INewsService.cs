/*
 * Declares news feed, comment, like, block and report calls.
 */
using FenbeTo.DTO.Shared;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public interface INewsService
    {
        /// <summary>
        /// Unlike the other reads here, forceRefresh defaults to true, so omitting it passes true.
        /// </summary>
        Task<List<NewsArticleDTO>> GetAllNews(bool forceRefresh = true);

        Task<NewsArticleDTO> UploadNews(NewsArticleDTO newsArticleDTO);

        Task<List<NewsCommentDTO>> GetNewsComments(int newsID);

        Task<NewsCommentDTO> PostNewsComment(int newsID, NewsCommentDTO comment);

        Task<NewsLikeDTO> PostNewsLikes(int newsID, NewsLikeDTO likes);

        /// <summary>
        /// Blocking takes a user ID string and answers with a string rather than a DTO.
        /// </summary>
        Task<string> BlockUser(string userID);

        Task<ReportedPostDTO> ReportPost(int newsID, ReportedPostDTO reportedPost);
    }
}
