/*
 * Builds a DoBehaviorAction from a list of behavior ids and per-id times; when the list is empty,
 * a single behaviorId and duration serve as a shorthand.
 */
using CyviDor;
using System.Collections.Generic;
namespace CyviDor
{
public class ShowTimeSimpleBehaviorAction : ShowTimeActionBase
{
    public int behaviorId;
    public List<int> behaviorIds = new List<int>();
    public float duration;
    public List<float> behaviorTimes = new List<float>();
    public bool loop;
    public override BaseFightAction createAction(IFightPlayer player)
    {
        DoBehaviorAction action = new DoBehaviorAction();
        // The shorthand is written into the public lists, so later calls find them filled and do
        // not add it again; the action gets these same list objects.
        if(behaviorIds.Count <= 0)
        {
            if(behaviorId > 0)
            {
                behaviorIds.Add(behaviorId);
                behaviorTimes.Add(duration);
                loop = true;// keep it in show time.
            }
        }
        action.behaviorIds = behaviorIds;
        action.behaviorTimes = behaviorTimes;
        action.loop = loop;
        return action;
    }
    public override void skip(IFightPlayer player)
    {
        base.skip(player);
    }
}
}
