/*
 * Loads and saves the current profile as JSON in profile.json under the persistent data path.
 */
using System.IO;
using UnityEngine;

public class GameState
{
    private static GameState instance;

    public static GameState Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameState();
            }
            return instance;
        }
    }

    public string ProfilePath
    {
        get
        {
            // Built again on every read from the engine's persistent data folder.
            return Path.Combine(Application.persistentDataPath, "profile.json");
        }
    }

    public void LoadProfile()
    {
        string path = ProfilePath;
        // With or without a file, the current profile is replaced, so anything held in
        // GameProfiles.Current before is dropped; if parsing throws, the exception propagates and
        // the current profile stays as it was.
        if (File.Exists(path))
        {
            GameProfiles.Current = JsonMapper.ToObject<GameProfile>(File.ReadAllText(path));
            LogUtil.Log("GameState::LoadProfile loaded " + path);
        }
        else
        {
            GameProfiles.Current = new GameProfile();
            LogUtil.Log("GameState::LoadProfile new profile");
        }
    }

    public void SaveProfile()
    {
        // Creates the folder if needed so the write does not fail on a missing directory; when the
        // folder exists this does nothing. WriteAllText then overwrites the whole file.
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(ProfilePath, JsonMapper.ToJson(GameProfiles.Current));
        LogUtil.Log("GameState::SaveProfile saved " + ProfilePath);
    }

    public void ChangeUser(string name, bool isLocalOnlyUpdate)
    {
        // isLocalOnlyUpdate is only logged; the new name is saved to disk straight away either
        // way.
        LogUtil.Log("GameState::ChangeUser " + name + " localOnly:" + isLocalOnlyUpdate);
        GameProfiles.Current.username = name;
        SaveProfile();
    }
}
