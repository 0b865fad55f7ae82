// Stand-in for the Game Center sign-in service (not its code): no player can sign in here.
using UnityEngine;

public class GameCenterManager
{
    static readonly GameCenterManager instance = new GameCenterManager();

    public static GameCenterManager GetInstance() { return instance; }

    public void Start() { Debug.Log("Game Center: sign-in unavailable, no player signed in"); }
}
