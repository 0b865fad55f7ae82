/*
 * Declares enums for the game's control phase and its wait/move state.
 */
using UnityEngine;

public enum GameControlState { BEFORE_START, MENU, PLAYING, PAUSE, END }
public enum GameState { WAIT, MOVE }
