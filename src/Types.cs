/*
 * Shared enums for car lock state, control buttons, movement, difficulty and camera reset
 * direction.
 */
using UnityEngine;

public enum CarStatus {
    _lock,
    unLock
}
public enum CtrlBtnType {
    up,
    down,
    left,
    right,
    press
}
public enum MoveDirection {
    nono,
    left,
    right,
    up,
    down
}
public enum GameDifficultLevel{
    /// <summary>
    /// Numbering starts at 1, so mid is 2 and high is 3.
    /// </summary>
    low = 1,
    mid,
    high
}
public enum ResetCameraDir {
    normal,
    left,
    right
}
