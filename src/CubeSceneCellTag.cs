/*
 * Builds cell tags from text. create decodes the name with ':' as delimiter and returns a
 * CubeSceneCellTagMove for type "move", a CubeSceneCellTagWait for type "wait", and null for any
 * other type. Missing or unrecognised parts fall back to zero or false instead of failing. Each
 * subclass overrides clone to copy its own fields along with priority.
 */
using System.Collections.Generic;

public class CubeSceneCellTag
{
    /// <summary>
    /// Set from create's argument on both move and wait tags, and copied by every clone.
    /// </summary>
    public int priority = 0;

    /**
     * 解析tag
     */
    public static CubeSceneCellTag create(string name, int priority)
    {
        List<string> params_list = XmlUtils.decodePropertyList<string>(name, typeof(string), ':', ':', true);
        // Part 0 selects the tag kind and part 1 holds its main attribute. Absent parts become
        // empty strings, so a name with no parts ends in the null return.
        string type = params_list.Count > 0 ? params_list[0] : string.Empty;
        string attr = params_list.Count > 1 ? params_list[1] : string.Empty;
        if (type.Equals("move"))
        {
            string judge_type = params_list.Count > 2 ? params_list[2] : string.Empty;
            string judge_dist = params_list.Count > 3 ? params_list[3] : string.Empty;
            string key_type = params_list.Count > 4 ? params_list[4] : string.Empty;
            string is_stop = params_list.Count > 5 ? params_list[5] : string.Empty;
            CubeSceneCellTagMove move_tag = new CubeSceneCellTagMove();
            int move_dir = 0;
            int judge_dir = 0;
            float judge_dist_num = 0;
            int key_type_num = 0;
            bool isStop = false;
            //get direction
            if (attr.Equals("top"))
            {
                move_dir = 1;
            }
            else if (attr.Equals("bottom"))
            {
                move_dir = 2;
            }
            else if (attr.Equals("left"))
            {
                move_dir = 3;
            }
            else if (attr.Equals("right"))
            {
                move_dir = 4;
            }
            //get judge type
            if (judge_type.Equals("sx"))
            {
                judge_dir = -1;
            }
            else if (judge_type.Equals("sz"))
            {
                judge_dir = -2;
            }
            else if (judge_type.Equals("bx"))
            {
                judge_dir = 1;
            }
            else if (judge_type.Equals("bz"))
            {
                judge_dir = 2;
            }
            //get judge dist
            if (!float.TryParse(judge_dist, out judge_dist_num))
            {
                judge_dist_num = 0;
            }
            //get key type
            if (key_type.Equals("click"))
            {
                key_type_num = 1;
            }
            else if (key_type.Equals("press"))
            {
                key_type_num = 2;
            }
            //get stop type
            if (is_stop.Equals("stop"))
            {
                isStop = true;
            }
            move_tag.moveDir = move_dir;
            move_tag.judgeType = judge_dir;
            move_tag.judgeDist = judge_dist_num;
            move_tag.keyType = key_type_num;
            move_tag.stopOnEnd = isStop;
            move_tag.priority = priority;
            return move_tag;
        }
        else if (type.Equals("wait"))
        {
            CubeSceneCellTagWait wait_tag = new CubeSceneCellTagWait();
            // For a wait tag, part 1 is the time: the parts wait and 1.5 give time 1.5, and a
            // non-numeric value gives 0.
            if (!float.TryParse(attr, out wait_tag.time))
            {
                wait_tag.time = 0;
            }
            wait_tag.priority = priority;
            return wait_tag;
        }
        return null;
    }

    public virtual CubeSceneCellTag clone()
    {
        // Returns a plain base tag, so a subclass must override clone to keep its own fields.
        CubeSceneCellTag tag = new CubeSceneCellTag();
        tag.priority = priority;
        return tag;
    }
}
