/// <summary>
/// Serializable descriptions of one game run, holding the level values, missions, optional mode
/// core, career identifiers, and any replay or challenge records. Each constructor fills only the
/// subset its source provides, chaining to the level-values-and-missions constructor where it can.
/// Every subclass only forwards to one of these constructors. After a challenger run,
/// SetChallengerScore folds the new score into the challenger's mission target and keeps that run's
/// replay.
/// </summary>
[System.Serializable]
public class Mode
{
    public Mode() { }
    public Mode(ModeCore _modeCore) { modeCore = _modeCore; }
    public Mode(LevelValues m_levelValues, Mission[] m_missions) { levelValues = m_levelValues; missions = m_missions; }
    public Mode(LevelValues m_levelValues, Mission[] m_missions, ModeCore m_modeCore) { levelValues = m_levelValues; missions = m_missions; modeCore = m_modeCore; }
    /// <summary>
    /// Career runs also carry the event's season and id, which the level values and missions alone
    /// do not.
    /// </summary>
    public Mode(CareerEvent e) : this(e.levelValues, e.missions) { seasonId = e.seasonId; eventId = e.id; }

    public Mode(ReplayData _repData) { replayData = _repData; }

    /// <summary>
    /// Builds a run against an existing challenge. Level values and the one mission come from the
    /// challenger's recorded result, and the replay is kept as the challenge replay. The game and
    /// result are passed through their own constructors instead of being stored as given.
    /// </summary>
    public Mode(ChallengedGame _challengedGame, ReplayData _repData, ChallengeResult _challengeResult)
        : this(_challengedGame.challenger_result.level_values, new Mission[] { _challengedGame.challenger_result.mission })
    {
        challengeReplayData = _repData;
        challengedGame = new ChallengedGame(_challengedGame);
        challengeResult = new ChallengeResult(_challengeResult);
    }

    /// <summary>
    /// The mission array always holds exactly the challenger game's single mission.
    /// </summary>
    public Mode(ChallengerGame _challengerGame, ReplayData _repData)
        : this(_challengerGame.level_values, new Mission[] { _challengerGame.mission })
    {
        replayData = _repData;
        challengerGame = _challengerGame;
    }

    public Mode(ChallengerGame _challengerGame)
        : this(_challengerGame.level_values, new Mission[] { _challengerGame.mission })
    {
        challengerGame = _challengerGame;
        // A new ReplayData is created so that replayData is set even before any run has been
        // recorded.
        replayData = new ReplayData();
    }

    public virtual ModeCore modeCore { get; set; }
    public virtual LevelValues levelValues { get; set; }
    public virtual Mission[] missions { get; set; }

    public virtual string seasonId { get; set; }
    public virtual string eventId { get; set; }

    public virtual string levelScore { get; set; }
    public virtual ReplayData replayData { get; set; }
    public virtual ReplayData challengeReplayData { get; set; }
    public virtual ChallengerGame challengerGame { get; set; }
    public virtual ChallengedGame challengedGame { get; set; }
    public virtual ChallengeResult challengeResult { get; set; }

    /// <summary>
    /// Needs challengerGame to be set, which only the two ChallengerGame constructors here do
    /// unless the property is assigned; otherwise the first line throws. The new target is whatever
    /// Custom.GetMaxScore returns for the mission type, the old target and the new score.
    /// </summary>
    public void SetChallengerScore(long _score, ReplayData _replayData)
    {
        challengerGame.mission.targetScore = Custom.GetMaxScore(challengerGame.mission.missionType, challengerGame.mission.targetScore, _score);
        // For time trials the display value is the stored target divided by 1000, so a target of
        // 65000 shows as 65.
        if (challengerGame.mission.missionType.Equals(MissionType.TimeTrial))
            challengerGame.mission.visualTargetScore = challengerGame.mission.targetScore / 1000f;

        replayData = _replayData;

        Prime31.Utils.logObject(challengerGame);
    }
}

[System.Serializable]
public class Career : Mode
{
    public Career(CareerEvent _careerEvent) : base(_careerEvent) { }

}

[System.Serializable]
public class Special : Mode
{
    public Special() : base() { }
}

[System.Serializable]
public class Online : Mode
{
    public Online() : base() { }
}

[System.Serializable]
public class Demo : Mode
{
    public Demo(LevelValues lv, Mission[] ms) : base(lv, ms) { }
}

[System.Serializable]
public class ChallengerMode : Mode
{
    public ChallengerMode(ChallengerGame _challengerGame) : base(_challengerGame) { }
    public ChallengerMode(ModeCore _modeCore) : base(_modeCore) { }

}

[System.Serializable]
public class Offroad : Mode
{
    public Offroad(LevelValues lv, Mission[] ms, ModeCore _modeCore) : base(lv, ms, _modeCore) { }
    public Offroad(ModeCore _modeCore) : base(_modeCore) { }
}

[System.Serializable]
public class Rally : Mode
{
    public Rally(LevelValues lv, Mission[] ms, ModeCore _modeCore) : base(lv, ms, _modeCore) { }
    public Rally(ModeCore _modeCore) : base(_modeCore) { }
}

[System.Serializable]
public class Asphalt : Mode
{
    public Asphalt(LevelValues lv, Mission[] ms, ModeCore _modeCore) : base(lv, ms, _modeCore) { }
    public Asphalt(ModeCore _modeCore) : base(_modeCore) { }
}
