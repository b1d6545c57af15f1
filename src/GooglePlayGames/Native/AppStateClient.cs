/*
 * Contract for loading and updating the data held in a numbered slot, each reported through a
 * listener.
 */
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.Native {
internal interface AppStateClient {
    void LoadState(int slot, OnStateLoadedListener listener);
    void UpdateState(int slot, byte[] data, OnStateLoadedListener listener);
}
}
