/*
 * Names six game phases as serializable enum values.
 */
using System;

[Serializable]
public enum Mode
{
    start,
    setup,
    move,
    select,
    dice,
    win
}
