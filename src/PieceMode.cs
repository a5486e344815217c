/*
 * Names three states a piece can be in, as serializable values.
 */
using System;

[Serializable]
public enum PieceMode
{
    @base,
    ingame,
    pack
}
