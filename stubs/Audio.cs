// Stand-in for the MasterAudio audio plug-in (MasterAudio, PersistentAudioSettings): nothing is
// heard; each call prints what would be. The volumes are kept in PlayerPrefs.
using UnityEngine;

public static class MasterAudio
{
    public static void PlaySound(string sType) => Debug.Log("[sound] play " + sType);
    public static void StopAllOfSound(string sType) => Debug.Log("[sound] stop " + sType);
    public static void PauseSoundGroup(string sType) => Debug.Log("[sound] pause " + sType);
    public static void UnpauseSoundGroup(string sType) => Debug.Log("[sound] unpause " + sType);
    public static void StartPlaylist(string playlistName) => Debug.Log("[music] playlist " + playlistName);
    public static void StopAllPlaylists() => Debug.Log("[music] stop all playlists");
}

public static class PersistentAudioSettings
{
    public static float MixerVolume
    {
        get => PlayerPrefs.GetFloat("MixerVolume", 1);
        set => PlayerPrefs.SetFloat("MixerVolume", value);
    }

    public static float MusicVolume
    {
        get => PlayerPrefs.GetFloat("MusicVolume", 1);
        set => PlayerPrefs.SetFloat("MusicVolume", value);
    }
}
