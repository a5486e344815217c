/*
 * Numbers four turns from 1, so the default enum value 0 names none.
 */
using System;

[Serializable]
public enum PlayerTurn
{
    P1 = 1,
    P2 = 2,
    P3 = 3,
    P4 = 4
}
