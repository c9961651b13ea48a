namespace CyviDor
{
    public class CommonEnumDefine
    {
        /// <summary>
        /// 场景转换类型
        /// </summary>
        public enum SceneChangeType
        {
	        /// <summary>
	        /// 非预制加载场景
	        /// </summary>
	        None,
	        /// <summary>
	        /// 从预制加载场景出来
	        /// </summary>
        	FromPrefabScene,
	        /// <summary>
	        /// 进入预制加载场景
	        /// </summary>
        	ToPrefabScene,
        };

        /// <summary>
        /// 对话窗口位置索引
        /// </summary>
        public enum DialogueWindowIndex
        {
            /// <summary>
            /// The explicit values 0 to 2 let these members be used as array indexes.
            /// </summary>
            Left = 0,
            Mid = 1,
            Right = 2,
        };

        /// <summary>
        /// 窗口布局层次
        /// </summary>
        public enum WindowLayerIndex
        {
            /// <summary>
            /// -1,场景控件
            /// </summary>
            Background = -1,
            /// <summary>
            /// 1,导航层，玩家头像，对话
            /// </summary>
            Navigation = 1,
            /// <summary>
            /// 2,全屏窗口
            /// </summary>
            FullScreen,
            /// <summary>
            /// 3，聊天，小地图等窗口
            /// </summary>
            UI,
            /// <summary>
            /// 4,弹出窗口
            /// </summary>
            Popup,
	        /// <summary>
	        /// 5，下层排序提示窗口
	        /// </summary>
            UnderPrompt,
            /// <summary>
            /// 6，展示面板，以及挡住用户交互的窗口
            /// </summary>
            Block,
            /// <summary>
            /// 7，引导窗口
            /// </summary>
            Guide,
            /// <summary>
            /// 8，提示窗口
            /// </summary>
            Prompt,
            /// <summary>
            /// 9，加载页窗口
            /// </summary>
            Loading,
            /// <summary>
            /// 10，拖放时内存时窗口
            /// </summary>
            DragDrop,
            /// <summary>
            /// 11，上层排序提示窗口
            /// </summary>
            UpPrompt,
            /// <summary>
            /// 12，退出窗口
            /// </summary>
            Quit,
        };
        /// <summary>
        /// 窗口状态
        /// </summary>
        public enum WindowState
        {
            /// <summary>
            /// 未初始化状态
            /// </summary>
            UNINIT = 0,
            /// <summary>
            /// 显示过或是正在显示过程中
            /// </summary>
            SHOW = 1,
            /// <summary>
            /// 隐藏过或是正在隐藏过程中
            /// </summary>
            HIDE = 2,
            /// <summary>
            /// 等待显示
            /// </summary>
            SHOW_WAIT = 3,
            /// <summary>
            /// 等待隐藏
            /// </summary>
            HIDE_WAIT = 4,
        };
		
		/// <summary>
		/// 优先级
		/// </summary>
		public enum PromptLevel {
			/// <summary>
			/// Common is 0 and comes first. Up and Under follow at 1 and 2.
			/// </summary>
			Common,
			Up,
			Under,
		};

        /// <summary>
        /// Table ids without a name in ConfigDataManagerCenter (the id it builds the rows with).
        /// </summary>
        public enum CfgType_t
        {
            CMD_CACHE_TAG_EXPEDITION_AWARD = 95,
        };

        public enum ConfigDataType
        {
            buy_attri = 55,
        };

        /// <summary>
        /// Trigger source of scene UI triggers (TriggerManager.startTrigger); the other callers pass
        /// the same 9.
        /// </summary>
        public enum SceneCommonNPCType
        {
            Boat = 9,
        };

        /// <summary>
        /// NPC types (NPCConfigData.getType) that NPCConfigData does not name: the copy NPCs take a
        /// band of their own (401 on) apart from NPCConfigData's numbers; the campus entry follows
        /// its 2000x01 spots.
        /// </summary>
        public static class NPCType
        {
            public const int VIP_SPOT = 401;
            public const int NPC_IN_COPY_BOX = 402;
            public const int NPC_TASK_SPAWN_IN_NORMAL_COPY = 403;
            public const int NPC_TASK_SPAWN_IN_HARD_COPY = 404;
            public const int BATTLE_ENTER_DISCUSS_SCHOOL = 200601;
        }
    };
}
