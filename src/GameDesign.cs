using UnityEngine;

public enum GameControlState { MENU, PLAYING, PAUSE, END }
public enum GameState { WAIT, MOVE }
