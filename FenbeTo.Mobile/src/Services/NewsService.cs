/*
 * Reads and writes the news feed: it lists articles, reads and adds comments, records likes,
 * reports posts, uploads articles and blocks a user. Each of these is a single IApiService call on
 * an api/news path.
 */
using FenbeTo.DTO.Shared;
using System.Net.Http;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public class NewsService : INewsService
    {
        IApiService apiService;

        public NewsService(IApiService apiService)
        {
            this.apiService = apiService;
        }

        /// <summary>
        /// userID becomes the path segment before /block, and the server's string reply is returned
        /// as is.
        /// </summary>
        public async Task<string> BlockUser(string userID)
        {
            return await apiService.PostAsync<string>($"api/news/{userID}/block");
        }

        /// <summary>
        /// Unlike the list reads in the other services, forceRefresh defaults to true here, so
        /// callers that omit it ask for a refresh.
        /// </summary>
        public async Task<System.Collections.Generic.List<NewsArticleDTO>> GetAllNews(bool forceRefresh = true)
        {
            return await apiService.GetAsync<System.Collections.Generic.List<NewsArticleDTO>>($"api/news" ,forceRefresh: forceRefresh);
        }

        /// <summary>
        /// There is no forceRefresh parameter, so comments are read with the defaults of GetAsync.
        /// </summary>
        public async Task<System.Collections.Generic.List<NewsCommentDTO>> GetNewsComments(int newsID)
        {
            return await apiService.GetAsync<System.Collections.Generic.List<NewsCommentDTO>>($"api/news/{newsID}/comments");
        }

        public async Task<NewsCommentDTO> PostNewsComment(int newsID, NewsCommentDTO comment)
        {
            return await apiService.PostAsync<NewsCommentDTO>($"api/news/{newsID}/comments", comment);

        }

        public async Task<NewsLikeDTO> PostNewsLikes(int newsID, NewsLikeDTO like)
        {
            return await apiService.PostAsync<NewsLikeDTO>($"api/news/{newsID}/likes", like);

        }

        public async Task<ReportedPostDTO> ReportPost(int newsID, ReportedPostDTO reportedPost)
        {
            return await apiService.PostAsync<ReportedPostDTO>($"api/news/{newsID}/report", reportedPost);
        }

        public async Task<NewsArticleDTO> UploadNews(NewsArticleDTO newsArticleDTO)
        {
            return await apiService.PostAsync<NewsArticleDTO>($"api/news", newsArticleDTO);
        }
    }
}
