using System;

/// <summary>
/// A recorded race; a new challenge starts with an empty one to record into.
/// </summary>
[Serializable]
public class ReplayData
{
}
