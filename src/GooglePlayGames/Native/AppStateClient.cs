/*
 * Contract for reading and writing byte data in a numbered slot, with both results sent to a
 * listener.
 */
namespace GooglePlayGames.Native
{
    internal interface AppStateClient
    {
        void LoadState(int slot, GooglePlayGames.BasicApi.OnStateLoadedListener listener);
        void UpdateState(int slot, byte[] data, GooglePlayGames.BasicApi.OnStateLoadedListener listener);
    }
}
