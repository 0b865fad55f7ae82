// Stand-in for the FingerGestures input library (not its code): a touch on the screen is counted by
// Input.touchCount and delivered as OnFingerDown to every active script that has it.
using UnityEngine;

public class FingerDownEvent
{
    public Vector2 Position;
}

public static class FingerGestures
{
    public static void FingerDown(Vector2 position)
    {
        Input.touchCount = 1;
        PlayerLoop.Broadcast("OnFingerDown", new FingerDownEvent { Position = position });
    }
}
