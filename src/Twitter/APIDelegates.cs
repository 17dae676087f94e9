/*
 * Callback types passed to Twitter API calls; each receives a success flag first.
 */
namespace Twitter
{
    public delegate void AccessTokenCallback( bool success, AccessTokenResponse response );
	
	public delegate void PostTweetCallback(bool success);    

    public delegate void RequestTokenCallback( bool success, RequestTokenResponse response );
}
