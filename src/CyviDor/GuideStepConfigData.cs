/*
 * Parses one guide step from an XML element entirely in its constructor, turning pipe-, star- and
 * comma-delimited attribute strings into typed fields that read-only getters then expose. Compound
 * attributes such as target_name, target_pos, guide_tips and movie are split by position, and
 * missing trailing parts leave their fields at defaults. The array and list fields for guide
 * values and for start, end and skip conditions stay null when their attribute is empty, so
 * callers must null-check those getters; getGuildValueAt does its own null and bounds checks.
 */
namespace CyviDor
{
    using System;
    using System.Collections.Generic;
    using System.Security;
    using UnityEngine;

    public class GuideStepConfigData : BaseXmlConfigData
    {
        /// <summary>
        /// Codes for the step kind read from guide_type and returned by getGuideType.
        /// </summary>
        public const int GUIDE_TYPE_CG = 8;
        public const int GUIDE_TYPE_ENTERSCENE = 5;
        public const int GUIDE_TYPE_FUNCTION = 0;
        public const int GUIDE_TYPE_GUIDEARROW = 6;
        public const int GUIDE_TYPE_NEWSYSTEM = 7;
        public const int GUIDE_TYPE_NPC_TALK = 2;
        public const int GUIDE_TYPE_PROMPT = 10;
        public const int GUIDE_TYPE_RECORD = 3;
        public const int GUIDE_TYPE_SIMPLE_PROMPT = 11;
        public const int GUIDE_TYPE_STORY_TALK = 9;
        public const int GUIDE_TYPE_TALK = 1;
        public const int GUIDE_TYPE_TRIGGER = 4;
        /// <summary>
        /// Codes for the pause attribute; when pause is empty, m_pause keeps 0, which is
        /// PAUSE_TYPE_NONE.
        /// </summary>
        public const int PAUSE_TYPE_ALL_PAUSE = 2;
        public const int PAUSE_TYPE_NO_PAUSE = 1;
        public const int PAUSE_TYPE_NONE = 0;
        public const int PAUSE_TYPE_PAUSE_AI_CTRL = 3;
        public const int PAUSE_TYPE_PAUSE_CTRL = 4;
        public const int PAUSE_TYPE_STOP_MOVE = 5;
        private string m_atlas = string.Empty;
        private int m_guideId;
        /// <summary>
        /// Stays null when guide_value is empty; getGuildValueAt guards against that, while
        /// getGuideValues does not.
        /// </summary>
        private string[] m_guildeValues;
        private string m_guideDisplay = string.Empty;
        private string m_guideDisplayParam = string.Empty;
        private bool m_guideCanSkip;
        private int m_guideTipsLoc;
        private bool m_guideTipsClick;
        private int m_guideType;
        private bool m_needGuideTips;
        private bool m_needShowContinue;
        private bool m_noShowFrame;
        private string m_npcAtlasID = string.Empty;
        private string m_npcName = string.Empty;
        private int m_pause;
        private string m_playName = string.Empty;
        /// <summary>
        /// -1 means no play_id was given; a present play_id replaces it.
        /// </summary>
        private int m_playID = -1;
        private string[] m_startConditions;
        private string[] m_endConditions;
        private string m_containerName = string.Empty;
        private string m_endNoti = string.Empty;
        private string m_startNoti = string.Empty;
        /// <summary>
        /// One string array for each '*'-separated group of skip_cond, with each group split on
        /// ','.
        /// </summary>
        private List<string[]> m_skipConditions;
        private string m_sprite = string.Empty;
        private string m_targetName = string.Empty;
        private int m_targetPivot;
        private int m_targetPosInt;
        /// <summary>
        /// Both vectors stay zero unless target_pos or target_range supply values.
        /// </summary>
        private UnityEngine.Vector2 m_targetOffset = UnityEngine.Vector2.zero;
        private UnityEngine.Vector2 m_targetRange = UnityEngine.Vector2.zero;
        private int m_targetType;
        private string m_text = string.Empty;
        private string m_title = string.Empty;
        private string m_targetHandler = string.Empty;
        private string m_audio = string.Empty;
        private string m_movie = string.Empty;
        private float m_movieLength;
        private bool m_movieSkip;
        private bool m_waitTrigger;
        private bool m_needShowFollow;
        private bool m_skipFindPath;
        private bool m_hasEndCondition;
        private float m_time;
        private int m_static;

        public GuideStepConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
            this.m_id = ConfigDataUtility.getIntXmlAttribute(xmlObj, "id");
            this.m_guideId = ConfigDataUtility.getIntXmlAttribute(xmlObj, "guide_id");
            this.m_guideType = ConfigDataUtility.getIntXmlAttribute(xmlObj, "guide_type");
            // Only an exact 1 sets noShowFrame; any other value leaves it false.
            int noShowFrameValue = ConfigDataUtility.getIntXmlAttribute(xmlObj, "noshow_frame");
            if (noShowFrameValue == 1)
            {
                this.m_noShowFrame = true;
            }
            string guideValue = ConfigDataUtility.getXmlAttribute(xmlObj, "guide_value");
            if (!string.IsNullOrEmpty(guideValue))
            {
                // For example, "a|b|c" gives three values at indices 0 to 2.
                this.m_guildeValues = guideValue.Split(new char[] { '|' });
            }
            string startCond = ConfigDataUtility.getXmlAttribute(xmlObj, "start_cond");
            if (!string.IsNullOrEmpty(startCond))
            {
                // Trim removes only the surrounding whitespace; spaces around inner '|' separators
                // stay in the parts.
                startCond = startCond.Trim();
                this.m_startConditions = startCond.Split(new char[] { '|' });
            }
            string endCond = ConfigDataUtility.getXmlAttribute(xmlObj, "end_cond");
            if (!string.IsNullOrEmpty(endCond))
            {
                // The flag is set only together with a non-empty end_cond, so hasEndConditions
                // agrees with getEndConditions being non-null.
                this.m_hasEndCondition = true;
                endCond = endCond.Trim();
                this.m_endConditions = endCond.Split(new char[] { '|' });
            }
            string skipCond = ConfigDataUtility.getXmlAttribute(xmlObj, "skip_cond");
            if (!string.IsNullOrEmpty(skipCond))
            {
                skipCond = skipCond.Trim();
                // "1,2*3" gives two groups, {"1","2"} and {"3"}; a string with no '*' gives a
                // single group.
                string[] skipGroups = skipCond.Split(new char[] { '*' });
                if ((skipGroups != null) && (skipGroups.Length > 0))
                {
                    // The list exists only when skip_cond is non-empty, so otherwise
                    // getSkipConditions returns null.
                    this.m_skipConditions = new List<string[]>();
                    int length = skipGroups.Length;
                    for (int i = 0; i < length; i++)
                    {
                        this.m_skipConditions.Add(skipGroups[i].Split(new char[] { ',' }));
                    }
                }
            }
            this.m_startNoti = ConfigDataUtility.getXmlAttribute(xmlObj, "start_noti");
            this.m_endNoti = ConfigDataUtility.getXmlAttribute(xmlObj, "end_noti");
            this.m_containerName = ConfigDataUtility.getXmlAttribute(xmlObj, "target_name");
            // target_name has the form "container|target|type": "Panel|Btn|2" gives container
            // "Panel", target "Btn" and type 2. With no '|' the whole string is the container and
            // the target stays empty. With one '|' the type stays 0. Everything after the second
            // '|' must be an integer, or int.Parse throws.
            if (!string.IsNullOrEmpty(this.m_containerName))
            {
                int index = this.m_containerName.IndexOf("|");
                if (index != -1)
                {
                    // The target is cut from the full string before the container is shortened,
                    // because both substrings index into that same full string; swapping the two
                    // lines would lose the target.
                    this.m_targetName = this.m_containerName.Substring(index + 1);
                    this.m_containerName = this.m_containerName.Substring(0, index);
                    index = this.m_targetName.IndexOf("|");
                    if (index != -1)
                    {
                        this.m_targetType = int.Parse(this.m_targetName.Substring(index + 1));
                        this.m_targetName = this.m_targetName.Substring(0, index);
                    }
                }
            }
            string targetPos = ConfigDataUtility.getXmlAttribute(xmlObj, "target_pos");
            // target_pos has the form "pivot|x|y": "1|10|-5" gives pivot 1 and offset (10, -5),
            // and "1|10" sets only x. A value with no '|' sets nothing, not even the pivot.
            // Offsets go through int.Parse, so "1|2.5" throws.
            if (!string.IsNullOrEmpty(targetPos))
            {
                int posSep = targetPos.IndexOf("|");
                if (posSep != -1)
                {
                    this.m_targetPivot = int.Parse(targetPos.Substring(0, posSep));
                    targetPos = targetPos.Substring(posSep + 1);
                    posSep = targetPos.IndexOf("|");
                    if (posSep != -1)
                    {
                        this.m_targetOffset.x = int.Parse(targetPos.Substring(0, posSep));
                        this.m_targetOffset.y = int.Parse(targetPos.Substring(posSep + 1));
                    }
                    else
                    {
                        this.m_targetOffset.x = int.Parse(targetPos);
                    }
                }
            }
            ConfigDataUtility.parsePoint(ConfigDataUtility.getXmlAttribute(xmlObj, "target_range"), ref this.m_targetRange);
            this.m_guideDisplay = ConfigDataUtility.getXmlAttribute(xmlObj, "guide_display");
            if (!string.IsNullOrEmpty(this.m_guideDisplay))
            {
                // Only the first '|' splits: "Tip|a|b" gives display "Tip" and param "a|b". The
                // param is read before the display is shortened, for the same reason as in
                // target_name.
                int displaySep = this.m_guideDisplay.IndexOf("|");
                if (displaySep != -1)
                {
                    this.m_guideDisplayParam = this.m_guideDisplay.Substring(displaySep + 1);
                    this.m_guideDisplay = this.m_guideDisplay.Substring(0, displaySep);
                }
            }
            string guideTips = ConfigDataUtility.getXmlAttribute(xmlObj, "guide_tips");
            if (!string.IsNullOrEmpty(guideTips))
            {
                // Any non-empty guide_tips turns tips on, even without '|', in which case loc
                // stays 0 and click stays false. "3|1" gives loc 3 with click on, and both parts
                // must be integers.
                this.m_needGuideTips = true;
                int index = guideTips.IndexOf("|");
                if (index != -1)
                {
                    this.m_guideTipsClick = int.Parse(guideTips.Substring(index + 1)) == 1;
                    this.m_guideTipsLoc = int.Parse(guideTips.Substring(0, index));
                }
            }
            this.m_npcName = ConfigDataUtility.getXmlAttribute(xmlObj, "npc");
            this.m_npcAtlasID = ConfigDataUtility.getXmlAttribute(xmlObj, "npcatlas_id");
            this.m_text = ConfigDataUtility.getXmlAttribute(xmlObj, "text");
            string image = ConfigDataUtility.getXmlAttribute(xmlObj, "image");
            if (!string.IsNullOrEmpty(image))
            {
                // The image must be atlas|sprite; a value without '|' makes imageParts[1] throw
                // IndexOutOfRangeException.
                string[] imageParts = image.Split(new char[] { '|' });
                this.m_atlas = imageParts[0];
                this.m_sprite = imageParts[1];
            }
            this.m_playName = ConfigDataUtility.getXmlAttribute(xmlObj, "play_name");
            string playId = ConfigDataUtility.getXmlAttribute(xmlObj, "play_id");
            if (!string.IsNullOrEmpty(playId))
            {
                // play_id must be an integer when present, or int.Parse throws.
                this.m_playID = int.Parse(playId);
            }
            string pause = ConfigDataUtility.getXmlAttribute(xmlObj, "pause");
            if (!string.IsNullOrEmpty(pause))
            {
                this.m_pause = int.Parse(pause);
            }
            int needContinueValue = ConfigDataUtility.getIntXmlAttribute(xmlObj, "need_continue");
            // Any non-zero need_continue, not only 1, shows the continue prompt.
            if (needContinueValue == 0)
            {
                this.m_needShowContinue = false;
            }
            else
            {
                this.m_needShowContinue = true;
            }
            this.m_title = ConfigDataUtility.getXmlAttribute(xmlObj, "title");
            this.m_targetHandler = ConfigDataUtility.getXmlAttribute(xmlObj, "target_handler");
            if (!string.IsNullOrEmpty(this.m_targetHandler))
            {
                // Trimmed so that surrounding whitespace from the XML does not end up in the
                // handler name.
                this.m_targetHandler = this.m_targetHandler.Trim();
            }
            this.m_audio = ConfigDataUtility.getXmlAttribute(xmlObj, "audio");
            string movie = ConfigDataUtility.getXmlAttribute(xmlObj, "movie");
            if (!string.IsNullOrEmpty(movie))
            {
                // movie has the form "name|length|skip": "intro" sets only the name, "intro|12.5"
                // adds a length of 12.5, and "intro|12.5|1" also sets skip. Length and skip use
                // TryParse, so a malformed part leaves 0 or false instead of throwing.
                int index = movie.IndexOf('|');
                if (index != -1)
                {
                    this.m_movie = movie.Substring(0, index);
                    movie = movie.Substring(index + 1);
                    index = movie.IndexOf('|');
                    float result = 0f;
                    if (index != -1)
                    {
                        string s = movie.Substring(0, index);
                        // An empty middle part, as in "intro||1", leaves the length at 0 but still
                        // reads the skip flag.
                        if (!string.IsNullOrEmpty(s))
                        {
                            if (float.TryParse(s, out result))
                            {
                                this.m_movieLength = result;
                            }
                        }
                        movie = movie.Substring(index + 1);
                        if (!string.IsNullOrEmpty(movie))
                        {
                            int skipValue = 0;
                            if (int.TryParse(movie, out skipValue))
                            {
                                // Only exactly 1 enables skipping; other integers leave it false.
                                this.m_movieSkip = skipValue == 1;
                            }
                        }
                    }
                    else if (float.TryParse(movie, out result))
                    {
                        this.m_movieLength = result;
                    }
                }
                else
                {
                    this.m_movie = movie;
                }
            }
            this.m_waitTrigger = ConfigDataUtility.getBoolXmlAttribute(xmlObj, "wait_trigger");
            int showFollowValue = ConfigDataUtility.getIntXmlAttribute(xmlObj, "show_follow");
            // For show_follow and skip_findpath, only 1 counts as true.
            this.m_needShowFollow = showFollowValue == 1;
            this.m_static = ConfigDataUtility.getIntXmlAttribute(xmlObj, "static");
            int skipFindPathValue = ConfigDataUtility.getIntXmlAttribute(xmlObj, "skip_findpath");
            this.m_skipFindPath = skipFindPathValue == 1;
            this.m_time = ConfigDataUtility.getFloatXmlAttribute(xmlObj, "time");
            // no_skip is inverted: a value of 1 makes the step unskippable, and any other value
            // leaves it skippable.
            this.m_guideCanSkip = !(ConfigDataUtility.getIntXmlAttribute(xmlObj, "no_skip") == 1);
        }

        public bool getGuideCanSkip()
        {
            return this.m_guideCanSkip;
        }

        public string getAtlas()
        {
            return this.m_atlas;
        }

        public string getAudio()
        {
            return this.m_audio;
        }

        public string getContainerName()
        {
            return this.m_containerName;
        }

        public string getEndNoti()
        {
            return this.m_endNoti;
        }

        public string[] getEndConditions()
        {
            return this.m_endConditions;
        }

        public int getGuideId()
        {
            return this.m_guideId;
        }

        public string getGuideDisplay()
        {
            return this.m_guideDisplay;
        }

        public string getGuideDisplayParam()
        {
            return this.m_guideDisplayParam;
        }

        /// <summary>
        /// Returns the value at index, or an empty string when guide_value was empty or the index
        /// is out of range, so callers need no bounds check.
        /// </summary>
        public string getGuildValueAt(int index)
        {
            if ((this.m_guildeValues != null) && ((index >= 0) && (index < this.m_guildeValues.Length)))
            {
                return this.m_guildeValues[index];
            }
            return string.Empty;
        }

        public string[] getGuideValues()
        {
            return this.m_guildeValues;
        }

        public bool getGuideTipsClick()
        {
            return this.m_guideTipsClick;
        }

        public int getGuideTipsLoc()
        {
            return this.m_guideTipsLoc;
        }

        public int getGuideType()
        {
            return this.m_guideType;
        }

        public string getMovie()
        {
            return this.m_movie;
        }

        public float getMovieLength()
        {
            return this.m_movieLength;
        }

        public bool getMovieSkip()
        {
            return this.m_movieSkip;
        }

        public bool getNeedGuideTips()
        {
            return this.m_needGuideTips;
        }

        public bool getNeedShowContinue()
        {
            return this.m_needShowContinue;
        }

        public string getNPCAtlasID()
        {
            return this.m_npcAtlasID;
        }

        public string getNPCName()
        {
            return this.m_npcName;
        }

        public int getPause()
        {
            return this.m_pause;
        }

        public string getPlayName()
        {
            return this.m_playName;
        }

        /// <summary>
        /// -1 when the row had no play_id.
        /// </summary>
        public int getPlayID()
        {
            return this.m_playID;
        }

        /// <summary>
        /// Null when start_cond was empty.
        /// </summary>
        public string[] getStartConditions()
        {
            return this.m_startConditions;
        }

        /// <summary>
        /// Null when skip_cond was empty; otherwise holds one array per '*' group.
        /// </summary>
        public List<string[]> getSkipConditions()
        {
            return this.m_skipConditions;
        }

        public string getStartNoti()
        {
            return this.m_startNoti;
        }

        public string getSprite()
        {
            return this.m_sprite;
        }

        public string getText()
        {
            return this.m_text;
        }

        public string getTitle()
        {
            return this.m_title;
        }

        public string getTargetHandler()
        {
            return this.m_targetHandler;
        }

        public string getTargetName()
        {
            return this.m_targetName;
        }

        public int getTargetPivot()
        {
            return this.m_targetPivot;
        }

        /// <summary>
        /// Vector2 is a struct, so callers get a copy and cannot change the stored offset.
        /// </summary>
        public UnityEngine.Vector2 getTargetOffset()
        {
            return this.m_targetOffset;
        }

        public UnityEngine.Vector2 getTargetRange()
        {
            return this.m_targetRange;
        }

        public int getTargetType()
        {
            return this.m_targetType;
        }

        public bool getWaitTrigger()
        {
            return this.m_waitTrigger;
        }

        public bool hasEndConditions()
        {
            return this.m_hasEndCondition;
        }

        public bool needShowFollow()
        {
            return this.m_needShowFollow;
        }

        public bool noShowFrame()
        {
            return this.m_noShowFrame;
        }

        public bool skipFindPath()
        {
            return this.m_skipFindPath;
        }

        public float getTime()
        {
            return this.m_time;
        }

        public int getStatic()
        {
            return this.m_static;
        }
    }
}
