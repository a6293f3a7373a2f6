// Stand-in for WordPressSharp: a WordPress XML-RPC client; no WordPress site can be reached here, so each call fails as an unreachable server does.
using System.Net;
using WordPressSharp.Models;

namespace WordPressSharp
{
    public class WordPressSiteConfig
    {
        public string BaseUrl { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }

    public class WordPressClient
    {
        readonly WordPressSiteConfig config;

        public WordPressClient(WordPressSiteConfig config)
        {
            this.config = config;
        }

        public Post[] GetPosts(PostFilter filter)
        {
            throw new WebException("Unable to connect to the remote server " + config.BaseUrl, WebExceptionStatus.ConnectFailure);
        }
    }
}

namespace WordPressSharp.Models
{
    public class PostFilter
    {
        public string PostType { get; set; }
        public int Number { get; set; }
    }

    public class Post
    {
    }
}
