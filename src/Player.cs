/*
 * Names three kinds of player control: off, human and cpu.
 */
using System;

[Serializable]
public enum Player
{
    off,
    human,
    cpu
}
