/*
 * Defines the data objects that carry one prompt from the controller to the display. PromptInfo
 * holds what every box shares, and each subclass adds the content its layout needs. Constructors
 * fill almost everything; the controller then may adjust public fields or call setOffset or
 * setAsBlock before handing the info to its listener. All confirm-based subclasses pass false for
 * auto-disappear, and the cost subclass also fixes its own title and buttons.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
    /// <summary>
    /// 提示框信息，存储提示框必需的数据信息，在应用层于表现层之间传输数据.
    /// </summary>
    public abstract class PromptInfo
    {
        /// <summary>
        /// Chosen by each subclass constructor. Different types can share a value (PromptItemInfo
        /// and PromptAttrInfo both use Item), so details alone does not identify the class.
        /// </summary>
        public PromptDefine.DisplayDetails details;                 // 细节类型
        /// <summary>
        /// Stored unchanged. The controller passes null for every float-up box it builds.
        /// </summary>
        public object param;                                        // 参数
        public IPromptEventListener listener;                       // 监听
        public bool autoDisappear;                                  // 是否自动消失
        public PromptDefine.AudioStyle audioStyle;                  // 播放的声音
        /// <summary>
        /// False until setAsBlock is called. No member sets it back.
        /// </summary>
        public bool isBlock;                                            // 是否阻挡下方点击
        /// <summary>
        /// This is a field, not a property, so offset.Set in setOffset changes the stored Vector2
        /// in place. If it were a property, Set would act on a returned copy and the change would
        /// be lost.
        /// </summary>
        public Vector2 offset = Vector2.zero;                       // 位移

        /// <summary>
        /// isBlock and offset are not constructor parameters; they stay false and zero until
        /// setAsBlock or setOffset is called.
        /// </summary>
        public PromptInfo(PromptDefine.DisplayDetails vDetails, object vParam = null, IPromptEventListener vListener = null, 
            bool vAutoDisappear = false, PromptDefine.AudioStyle vAudioStyle = PromptDefine.AudioStyle.None)
        {
            details = vDetails;
            param = vParam;
            listener = vListener;
            autoDisappear = vAutoDisappear;
            audioStyle = vAudioStyle;
        }

        public void setOffset(float vOffsetX,float vOffsetY)
        {
            offset.Set(vOffsetX, vOffsetY);
        }

        public void setAsBlock()
        {
            isBlock = true;
        }
    }

    /// <summary>
    /// 简单消息提示框信息.
    /// </summary>
    public class PromptMessageInfo : PromptInfo
    {
        /// <summary>
        /// Stays empty when the list constructor is used.
        /// </summary>
        public string content = string.Empty;

        /// <summary>
        /// True only after the list constructor, marking that multiContents, not content, holds the
        /// text.
        /// </summary>
        public bool useMultiContent;
        public List<string> multiContents;

        public PromptMessageInfo(PromptDefine.DisplayDetails vDetails, string vContent, 
            object vParam = null, IPromptEventListener vListener = null, 
            bool vAutoDisappear = false, PromptDefine.AudioStyle vAudioStyle = PromptDefine.AudioStyle.None)
            : base(vDetails, vParam, vListener, vAutoDisappear,vAudioStyle)
        {
            content = vContent;
        }

        public PromptMessageInfo(PromptDefine.DisplayDetails vDetails, List<string> vContents,
            object vParam = null, IPromptEventListener vListener = null,
            bool vAutoDisappear = false, PromptDefine.AudioStyle vAudioStyle = PromptDefine.AudioStyle.None)
            : base(vDetails, vParam, vListener, vAutoDisappear, vAudioStyle)
        {
            useMultiContent = true;
            // Keeps a reference to the caller's list without copying it. A null list is accepted
            // here.
            multiContents = vContents;
        }
    }

    /// <summary>
    /// 简单消息提示框，带图标
    /// </summary>
    public class PromptIconMessageInfo : PromptMessageInfo
    {
        /// <summary>
        /// None by default. The atlas/sprite constructor forces Custom, so the two ways of giving
        /// an icon can be told apart.
        /// </summary>
        public GameCommonRes.IconType iconType;
        public string atlas = string.Empty;
        public string sprite = string.Empty;

        public PromptIconMessageInfo(PromptDefine.DisplayDetails vDetails, string vContent,
            object vParam = null, IPromptEventListener vListener = null,
            GameCommonRes.IconType vIconType = GameCommonRes.IconType.None, bool vAutoDisappear = false, 
            PromptDefine.AudioStyle vAudioStyle = PromptDefine.AudioStyle.None)
            : base(vDetails, vContent, vParam, vListener, vAutoDisappear, vAudioStyle)
        {
            iconType = vIconType;
        }

        public PromptIconMessageInfo(PromptDefine.DisplayDetails vDetails, string vContent,
            object vParam = null, IPromptEventListener vListener = null,
            string vAtlas = "", string vSprite = "", bool vAutoDisappear = false,
            PromptDefine.AudioStyle vAudioStyle = PromptDefine.AudioStyle.None)
            : base(vDetails, vContent, vParam, vListener, vAutoDisappear, vAudioStyle)
        {
            // Custom is set whatever atlas and sprite are passed, including the empty defaults.
            iconType = GameCommonRes.IconType.Custom;
            atlas = vAtlas;
            sprite = vSprite;
        }
    }

    /// <summary>
    /// 有确定提示框的信息.
    /// </summary>
    public class PromptConfirmMessageInfo : PromptMessageInfo
    {
        /// <summary>
        /// Filled only by the controller's showFreePromptMessageBox overload that takes sub
        /// content. Every other path leaves false and 0.
        /// </summary>
        public bool hasButtonLabelSpacingX;
        public int buttonLabelSpacingX;

        public string title = string.Empty;
        public string subContent = string.Empty;
        /// <summary>
        /// Ok is only the field default. Each constructor overwrites it with the caller's or
        /// subclass's choice.
        /// </summary>
        public PromptDefine.ButtonStyle button = PromptDefine.ButtonStyle.Ok;
        public NGUIText.Alignment contentAlignment = NGUIText.Alignment.Center;
        /// <summary>
        /// Center and ResizeHeight apply unless the controller's showFreePromptMessageBox methods
        /// set other values after construction.
        /// </summary>
        public UILabel.Overflow contentOverflow = UILabel.Overflow.ResizeHeight;

        public PromptConfirmMessageInfo(string vContent, string vTitle, PromptDefine.ButtonStyle vButtonStyle, 
            object vParam = null, IPromptEventListener vListener = null, PromptDefine.AudioStyle vAudioStyle = PromptDefine.AudioStyle.None) 
            : base(PromptDefine.DisplayDetails.Confirm, vContent, vParam, vListener, false, vAudioStyle) //MARK Confirm类型都是不会自动消失的
        {
            title = vTitle;
            button = vButtonStyle;
        }

        public PromptConfirmMessageInfo(string vContent, string vSubContent, string vTitle, PromptDefine.ButtonStyle vButtonStyle, 
            object vParam = null, IPromptEventListener vListener = null, PromptDefine.AudioStyle vAudioStyle = PromptDefine.AudioStyle.None) 
            : base(PromptDefine.DisplayDetails.Confirm, vContent, vParam, vListener, false, vAudioStyle) //MARK Confirm类型都是不会自动消失的
        {
            title = vTitle;
            subContent = vSubContent;
            button = vButtonStyle;
        }

        /// <summary>
        /// Lets a subclass pick the details value; PromptCostConfirmMessageInfo uses it for
        /// CostConfirm. PromptItemConfirmMessageInfo calls the first constructor instead, so its
        /// details is Confirm.
        /// </summary>
        public PromptConfirmMessageInfo(PromptDefine.DisplayDetails vDetails, string vContent, string vTitle, PromptDefine.ButtonStyle vButtonStyle, 
            object vParam = null, IPromptEventListener vListener = null, PromptDefine.AudioStyle vAudioStyle = PromptDefine.AudioStyle.None) 
            : base(vDetails, vContent, vParam, vListener, false, vAudioStyle) //MARK Confirm类型都是不会自动消失的
        {
            title = vTitle;
            button = vButtonStyle;
        }
    }

    /// <summary>
    /// 带物品的确认面板.
    /// 使用场合:展示获得的物品,是否放入仓库.
    /// </summary>
    public class PromptItemConfirmMessageInfo : PromptConfirmMessageInfo
    {
        public List<KeyValueVO> items = new List<KeyValueVO>();

        public PromptItemConfirmMessageInfo(string vContent, string vTitle, List<KeyValueVO> vItems, PromptDefine.ButtonStyle vButtonStyle,
            object vParam = null, IPromptEventListener vListener = null, PromptDefine.AudioStyle vAudioStyle = PromptDefine.AudioStyle.None)
            : base(vContent, vTitle, vButtonStyle, vParam, vListener, vAudioStyle) //MARK Confirm类型都是不会自动消失的
        {
            // Copies the item references into this info's own list. A null vItems makes AddRange
            // throw ArgumentNullException.
            items.AddRange(vItems);
        }
    }

    /// <summary>
    /// 带Cost的确认面板
    /// 使用场合:消耗金钱确认支付
    /// </summary>
    public class PromptCostConfirmMessageInfo : PromptConfirmMessageInfo
    {
        /// <summary>
        /// True only through the second constructor, which also fills leftContent.
        /// </summary>
        public bool needLeftContent;

        public KeyValueVO costItem;
        public string leftContent = string.Empty;

        /// <summary>
        /// The title is always empty and the buttons are fixed here; only content, cost item,
        /// param, listener and sound come from the caller.
        /// </summary>
        public PromptCostConfirmMessageInfo(string vContent, KeyValueVO vCostItem,object vParam = null, IPromptEventListener vListener = null, PromptDefine.AudioStyle vAudioStyle = PromptDefine.AudioStyle.None) : base(PromptDefine.DisplayDetails.CostConfirm, vContent, string.Empty, PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, vParam, vListener, vAudioStyle)
        {
            costItem = vCostItem;
        }

        public PromptCostConfirmMessageInfo(string vContent, string vLeftContent,KeyValueVO vCostItem, object vParam = null, IPromptEventListener vListener = null, PromptDefine.AudioStyle vAudioStyle = PromptDefine.AudioStyle.None) : base(PromptDefine.DisplayDetails.CostConfirm, vContent, string.Empty, PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, vParam, vListener, vAudioStyle)
        {
            needLeftContent = true;

            leftContent = vLeftContent;
            costItem = vCostItem;
        }
    }

    /// <summary>
    /// 带单个物品的提示框信息.
    /// </summary>
    public class PromptItemInfo : PromptInfo
    {
        public List<KeyValueVO> items = new List<KeyValueVO>();

        public PromptItemInfo(List<KeyValueVO> vItems, object vParam = null, IPromptEventListener vListener = null, bool vAutoDisappear = false, PromptDefine.AudioStyle vAudioStyle = PromptDefine.AudioStyle.None)
            : base(PromptDefine.DisplayDetails.Item, vParam, vListener, vAutoDisappear, vAudioStyle)
        {
            // Copies the caller's entries into a new list, so later changes to vItems do not reach
            // this info.
            items.AddRange(vItems);
        }

        public PromptItemInfo(KeyValueVO vItem, object vParam = null, IPromptEventListener vListener = null,
            bool vAutoDisappear = false, PromptDefine.AudioStyle vAudioStyle = PromptDefine.AudioStyle.None)
            : base(PromptDefine.DisplayDetails.Item, vParam, vListener, vAutoDisappear, vAudioStyle)
        {
            // A single item is still stored in the list, so both constructors leave the same shape
            // for readers.
            items.Add(vItem);
        }
    }

    /// <summary>
    /// 带Attrbute的提示框信息.
    /// </summary>
    public class PromptAttrInfo : PromptInfo
    {
        public KeyValueVO attr;

        /// <summary>
        /// Uses details Item like PromptItemInfo but holds one attribute in attr instead of a list.
        /// </summary>
        public PromptAttrInfo(KeyValueVO vAttr, object vParam = null, IPromptEventListener vListener = null,
            bool vAutoDisappear = false, PromptDefine.AudioStyle vAudioStyle = PromptDefine.AudioStyle.None)
            : base(PromptDefine.DisplayDetails.Item, vParam, vListener, vAutoDisappear, vAudioStyle)
        {
            attr = vAttr;
        }
    }
}
