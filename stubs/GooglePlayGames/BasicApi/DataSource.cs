// Stand-in for GooglePlayGames.BasicApi.DataSource (Google Play Games plugin): where data may be read from (here always the local folder).
namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork
    }
}
