/*
 * Declares render-texture portraits for UI as an IApplicationController. Each trySet method
 * attaches a render to a UIRenderHookWrapper from one source: the player, a model URL, role data,
 * a model id or an empty key. The release methods take the same kinds of source plus a recycle
 * flag, and there is one extra release by uid.
 */
using UnityEngine;

namespace CyviDor
{
    public interface ITextureRenderApplicationController : IApplicationController
    {
		/// <summary>
        /// 为玩家自己绘制头像
        /// </summary>		
		void trySetMyRenderTexture(UIRenderHookWrapper wrapper, int defaultBehavior = 0,
            bool battleMode = false);

		void tryChangeMyRenderTextureWeapon(int weaponId);
		
		/// <summary>
		/// recycle defaults to false only here; every other release method requires the caller to
		/// pass it.
		/// </summary>
		void tryReleaseMyRenderTexture(UIRenderHookWrapper wrapper, bool recycle = false);
		
        /// <summary>
        /// 为一个模型路径绘制头像
        /// </summary>		
		void trySetRenderTextureByModelURL(string modelUrl, UIRenderHookWrapper wrapper);
	
        /// <summary>
        /// 根据数据绘制头像
        /// </summary>		
		void trySetRenderTextureByRoleData(RoleData roleData, UIRenderHookWrapper wrapper, int defaultBehavior = 0);
		
        /// <summary>
        /// 根据模型ID绘制头像
        /// </summary>		
		void trySetRenderTextureByModelID(int modelID,  UIRenderHookWrapper wrapper, int defaultBehavior = 0);
	
        void trySetEmptyRenderTexture(string key, UIRenderHookWrapper wrapper);

		void tryReleaseRenderTextureByRoleData(RoleData roleData, UIRenderHookWrapper wrapper, bool recycle);
		
		void tryReleaseRenderTextureByUID(int uid, UIRenderHookWrapper wrapper, bool recycle);

		void tryReleaseRenderTextureByModelID(int modelID, UIRenderHookWrapper wrapper, bool recycle);

		void tryReleaseRenderTextureByModelURL(string modelUrl, UIRenderHookWrapper wrapper, bool recycle);

		void tryReleaseEmptyRenderTexture(string key, UIRenderHookWrapper wrapper, bool recycle);
		
		void releaseRender();
	}
}
