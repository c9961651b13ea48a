/*
 * Exposes the character's body measurements and hit data, builds its combined skinned mesh when
 * weapon avatars change, drives a swing rotation and shows one attached magic effect at a time.
 * Most getters forward to m_playerScript and fall back to the CharacterController or a neutral
 * default when it is absent. A weapon change hides the previous key's sub-objects and queues parts
 * in m_asyncAvatarDatas through addAsyncAvatarVO. Queued parts go to the dynamic load controller;
 * with none queued, CombinSkinn runs at once, using a cached combine keyed by m_sWeaponavatars and
 * moving its user count from the old entry to the new one. The swing and the magic effect advance
 * only when updateSwing and updateMagicEffect or updateMagicEffectWithMS are called.
 */
namespace CyviDor {
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public partial class SPlayerSprite : IPlayerScriptEventListener , ISceneTriggerAreaEventListener, IPlayerSprite, IActivityVisualController {

        public void setVehicle( SceneVehicleObject vehicle ) {
            m_vehicle = vehicle;
        }

        public SceneVehicleObject getVehicle() {
            return m_vehicle;
        }

        public void setFollowEventListener( IPlayerSpriteFollowEventListener listener ) {
            m_followListener = listener;
        }

        /// <summary>
        /// Like the other player-script accessors below, this returns a neutral value (false, -1,
        /// null, zero or Vector3.zero) when m_playerScript is null, so callers cannot tell a
        /// missing script from a real value of that kind.
        /// </summary>
        public bool getUseLayerCollide() {
            if( m_playerScript != null ) {
                return m_playerScript.useLayerCollide;
            }
            return false;
        }

        public bool getUseOriginalGroupOnHit() {
            if( m_playerScript != null ) {
                return m_playerScript.useOriginalGroupOnHit;
            }
            return false;
        }
        
        /// <summary>
        /// -1 is returned when no player script is set.
        /// </summary>
        public int getOriginalGroupID() {
            if( m_playerScript != null ) {
                return m_playerScript.getOriginalGroupID();
            }
            return -1;
        }
        public int getOriginalSubGroupID() {
            if( m_playerScript != null ) {
                return m_playerScript.getOriginalSubGroupID();
            }
            return -1;
        }
        
        public BoxCollider getBoxCollider() {
            if(m_playerScript!=null) {
                return m_playerScript.getBoxCollider();
            }
            return null;
        }
        
        /// <summary>
        /// Falls back in order: player script, then the CharacterController's radius, then 0.
        /// </summary>
        public float getRadius() {
            if(m_playerScript!=null) {
                return m_playerScript.getRadius();
            }
            else if (m_charController!=null) {
                return m_charController.radius;
            }
            return 0;
        }
        
        /// <summary>
        /// Same fallback order as getRadius: player script, then CharacterController height, then
        /// 0.
        /// </summary>
        public float getHeight() {
            if(m_playerScript!=null) {
                return m_playerScript.getHeight();
            }
            else if (m_charController!=null) {
                return m_charController.height;
            }
            return 0;
        }

        public float getHurtNumberOffsetY() {
            if (m_playerScript != null)
            {
                return m_playerScript.hurtNumberOffsetY;
            }
            return 0;
        }

        public Vector3 getHeaderOffset() {
            if (m_playerScript != null)
            {
                return m_playerScript.headerOffset;
            }
            return Vector3.zero;
        }

        /// <summary>
        /// Without a player script this falls back to getRadius, so a controller of radius 0.5
        /// gives 0.5 for both X and Z.
        /// </summary>
        public float getHitRadiusX() {
            if(m_playerScript!=null) {
                return m_playerScript.getHitRadiusX();
            }
            return getRadius();
        }
        
        public float getHitRadiusZ() {
            if(m_playerScript!=null) {
                return m_playerScript.getHitRadiusZ();
            }
            return getRadius();
        }
        
        public float getHitOffsetX() {
            if(m_playerScript!=null) {
                return m_playerScript.getHitOffsetX();
            }
            return 0;
        }
        public float getHitOffsetY() {
            if(m_playerScript!=null) {
                return m_playerScript.getHitOffsetY();
            }
            return 0;
        }
        public float getHitOffsetZ() {
            if(m_playerScript!=null) {
                return m_playerScript.getHitOffsetZ();
            }
            return 0;
        }

        /// <summary>
        /// The flag and the angle are stored together; getCameraKeepAngle returns the stored angle
        /// even when the flag is false.
        /// </summary>
        public void setKeepFaceCamera(bool value, float angle) {
            m_keepFaceCamera = value;
            m_cameraAngle = angle;
        }

        public bool isKeepFaceCamera() {
            return m_keepFaceCamera;
        }

        public float getCameraKeepAngle() {
            return m_cameraAngle;
        }

        public CharacterController getCharacterController() {
            if(m_playerScript!=null) {
                return m_playerScript.getCharacterController();
            }
            return null;
        }

        /// <summary>
        /// Facing is chosen from x alone, and equal x counts as right: moving from (2,0,0) to
        /// (1,0,0) calls turnLeft. The full movement delta goes to tryTurnRealDirection whether or
        /// not autoChangeFace is set.
        /// </summary>
        public void lookAt(Vector3 lastPosition, Vector3 currentPosition, bool autoChangeFace = true) {
            if (autoChangeFace) {
                if (currentPosition.x < lastPosition.x) {
                    turnLeft();
                }
                else {
                    turnRight();	
                }
            }
            
            tryTurnRealDirection(currentPosition - lastPosition);
        }
        
        /// <summary>
        /// Re-applies the avatars of the action currently playing, with forced left false.
        /// </summary>
        public void changeWeaponAvatars() {
            changeWeaponavatars(m_nCurrentAction);
        }

        /// <summary>
        /// The cache key joins m_nModle, "_" and the config's avatar string, so model 12 with
        /// string X gives "12_X". The same key with forced false returns early; forced re-applies
        /// the key, including hiding and recombining.
        /// </summary>
        public void changeWeaponavatars( int action, bool forced = false) {
            // With no weapon config or no avatars for this action, the current look is left
            // untouched.
            if( m_weaponModelCfg == null ) return;

            List<int> lAvatars = m_weaponModelCfg.getBehaviorAvatars(action);
            if(lAvatars.Count==0) return;

            String newAvatar = StringUtils.combine(m_nModle.ToString(),"_",m_weaponModelCfg.getBehaviorAvatarsStr(action));

            //无需改变
            if(forced==false && m_sWeaponavatars==newAvatar) {
                return ;
            }
            
            //hide falg skinn
            if(curWeaponSubs!=null) {
                for(int i=0,count=curWeaponSubs.Count;i<count;i++) {
                    curWeaponSubs[i].SetActive(false);
                }
            }

            // The key is stored before the lookup so the dictionary entry and curWeaponSubs belong
            // to the new key.
            m_sWeaponavatars = newAvatar;
            
            //init falg nobody use
            if (lNoskinParts == null)
            {
                lNoskinParts = new List<SkinnedMeshRenderer>();
            } else {
                lNoskinParts.Clear();
            }
            
            // Each key gets its list once; later changes to the same key reuse it.
            if (m_dicActionSubObj.ContainsKey(m_sWeaponavatars)) {
                curWeaponSubs = m_dicActionSubObj[m_sWeaponavatars];
            } else {
                curWeaponSubs = new List<GameObject>();
                m_dicActionSubObj.Add(m_sWeaponavatars, curWeaponSubs);
            }
            
            //remove parent effect clone
            removeWeaponEffects();

            // Each new batch raises the counter, so entries queued now carry a different id from
            // any earlier batch.
            m_asyncAvatarIdCounter++;
            // A new list is made instead of clearing the old one, so a list already passed to
            // addDynamicWeapon is not changed by this call.
            m_asyncAvatarDatas = new List<WeaponLoadAsyncVO>();
            for(int i=0,count=lAvatars.Count;i<count;i++) {
                ChangeAvatar(lAvatars[i]);
            }        
            
            //武器需要异步动态加载
            if(m_asyncAvatarDatas.Count > 0) {
                ApplicationControllerCenter.getInstance().dynamicLoadApplicationcontroller().addDynamicWeapon(m_asyncAvatarDatas, this);
            } else {
                CombinSkinn();
            }
        }
        
        /// <summary>
        /// A request equal to a queued one in file, source bone and destination bone is dropped.
        /// The strings are compared with ordinal, case-sensitive Equals. Note the argument order:
        /// destBone comes before srcBone.
        /// </summary>
        protected void addAsyncAvatarVO(string srcFile,string destBone,string srcBone) {
            //check all data, ignore the equel request
            if(m_asyncAvatarDatas.Count > 0) {
                for(int i=0,count=m_asyncAvatarDatas.Count;i<count;i++) {
                    if(m_asyncAvatarDatas[i].m_sScrFile.Equals(srcFile) && m_asyncAvatarDatas[i].m_sScrBrone.Equals(srcBone) && m_asyncAvatarDatas[i].m_sDestBone.Equals(destBone)) {
                        return;
                    }
                }                
            }
            // The entry takes the current batch id from m_asyncAvatarIdCounter.
            WeaponLoadAsyncVO data = new WeaponLoadAsyncVO();
            data.id = m_asyncAvatarIdCounter;
            data.m_sScrFile = srcFile;
            data.m_sDestBone = destBone;
            data.m_sScrBrone = srcBone;
            m_asyncAvatarDatas.Add(data);
        }

        /// <summary>
        /// Sets the key directly and recombines. Sub-objects, the async queue and lNoskinParts are
        /// not touched, so a cache miss combines with whatever lNoskinParts already holds.
        /// </summary>
        public void updateSkin(string sSkinKey)
        {
            m_sWeaponavatars = sSkinKey;
            CombinSkinn();
        }

        /// <summary>
        /// The shader is applied at once when a main renderer and material exist, and kept so that
        /// CombinSkinn re-applies it after every rebuild.
        /// </summary>
        public void setCustomShader(Shader sd) {
            customShader = sd;
            if(null!=m_playerScript) {
                if (null!=m_playerScript.mainRender) {
                    if (null!=m_playerScript.mainRender.material) {
                        m_playerScript.mainRender.material.shader = customShader;
                    }
                }
            }
        }
        public Shader getCustomShader() {
            return customShader;
        }

        /// <summary>
        /// Does nothing unless combining is enabled and a player script exists. Outline color and
        /// width are read from the current material first, so the rebuilt renderer keeps them.
        /// Reading Renderer.material in Unity gives that renderer its own material instance.
        /// </summary>
        protected void CombinSkinn()
        {
            if (!m_bCombinSkin)
            {
                return;
            }
            if (null==m_playerScript)
            {
                return;
            }
            // These defaults remain when there is no main renderer or its material lacks the
            // property.
            Color oLineColor = new Color(0.098f, 0.098f, 0.098f);
            float fLineWidth = 0.002f;
			if (m_playerScript.mainRender != null)
			{
                if (m_playerScript.mainRender.material.HasProperty("_OutlineColor"))
                {
                    oLineColor = m_playerScript.mainRender.material.GetColor("_OutlineColor");
                }
                else
                {
                    if (DebugInfo.DEBUG)
                    {
                        Debug.Log(string.Format("No [_OutlineColor] Property with ID:{0}", m_playerScript.configID));
                        Debug.Log(string.Format("No [_OutlineColor] Shader : {0}", m_playerScript.mainRender.material.shader.name));
                    }
                }
                if (m_playerScript.mainRender.material.HasProperty("_Outline"))
                {
                    fLineWidth = m_playerScript.mainRender.material.GetFloat("_Outline");
                }
                else
                {
                    if (DebugInfo.DEBUG)
                    {
                        Debug.Log(string.Format("No [_Outline] Property with ID:{0}", m_playerScript.configID));
                        Debug.Log(string.Format("No [_Outline] Shader : {0}", m_playerScript.mainRender.material.shader.name));
                    }
                }
			}
            
            //切換皮肤前 釋放引用计数
            if (null!=m_comSkinInfo) {
                m_comSkinInfo.removeUser();
                m_comSkinInfo = null;
            }

            // Cache hit: the stored mesh and material are applied to the root's renderer instead
            // of combining again.
            comInfo = CombinSkinnedMesh.instance.getSkinnedMesh(m_sWeaponavatars);
            if (null!=comInfo)
            {
                SkinnedMeshRenderer falgSkinn  = m_playerScript.m_animationObject.GetComponent<SkinnedMeshRenderer>();

                //人物上 增加部件
                CombinInfo info = comInfo;
                // A cached entry with no mesh hides the root renderer and returns. m_comSkinInfo
                // stays null, mainRender is unchanged, and the custom shader and outline steps are
                // skipped.
                if (null==info.mesh)
                {
                    if (null!=falgSkinn)
                    {
                        falgSkinn.enabled = false;
                    }
                    return;
                }
                   
                GameObject  object_animation = m_playerScript.m_animationObject;
                
                //disassemble mesh to local mesh
                SkinnedMeshRenderer[] lSkinns = object_animation.GetComponentsInChildren<SkinnedMeshRenderer>(true);
                int nSkinns = lSkinns.Length;
                // With fewer than two renderers, setCombinSkin(false) is called and nothing is
                // combined.
                if (nSkinns < 2)
                {
                    setCombinSkin(false);
                    return;
                }

                SkinnedMeshRenderer k;
                List<Transform> bones = new List<Transform>();
                // Bones of every child renderer other than the root's own are appended in
                // GetComponentsInChildren order. Children that have a mesh are disabled so that
                // only the combined renderer draws.
                for (int i = 0; i < nSkinns; i++)
                {
                    k = lSkinns[i];
                    if (k.gameObject!=object_animation) {
                        bones.AddRange(k.bones);
                        if (k.sharedMesh) {
                            k.enabled = false;
                        }
                    }
                }
                
                //all combin to one mesh
                if (null == falgSkinn)
                {
                    falgSkinn = object_animation.AddComponent<SkinnedMeshRenderer>();
                    falgSkinn.sharedMesh = new Mesh();
                    falgSkinn.sharedMesh.CombineMeshes(info.lCombines, true, false);
                    falgSkinn.rootBone = object_animation.transform;
                }
                
                //apply falg skin
                falgSkinn.bones = bones.ToArray();

                falgSkinn.sharedMesh = info.mesh;
                falgSkinn.material = info.mat;
                falgSkinn.quality = info.quality;
                
                // The root renderer becomes the main renderer, and the entry gains a user so it is
                // known to be in use when it is released.
                m_playerScript.mainRender  = falgSkinn;
                m_comSkinInfo = info;

                //合并后 增加引用计数 以便释放时做判断
                m_comSkinInfo.addUser();  
            }
            else
            {
                // Cache miss: combinMesh builds the combine for this key. A null result leaves
                // m_comSkinInfo null and mainRender as it was.
                comInfo = CombinSkinnedMesh.instance.combinMesh(m_playerScript.m_animationObject, m_sWeaponavatars, lNoskinParts);
                m_comSkinInfo = comInfo;
                if (null!=comInfo)
                {
                    m_playerScript.mainRender  = comInfo.mainRender;
                    m_comSkinInfo.addUser();
                }
            }

            // Re-applied because the rebuilt renderer carries the cached or newly combined
            // material, not the earlier one.
            if (customShader!=null)
            {
                m_playerScript.mainRender.material.shader = customShader;
            }
            
            if(m_playerScript.mainRender) {
                // Default shaders are captured only while defaultShader is null, that is, on the
                // first rebuild. Later rebuilds keep the first capture unless updateDefaultShader
                // refreshes it.
                if (null == defaultShader) {
                    defaultShader = m_playerScript.mainRender.material.shader;
                    for (int i = 0, count = m_playerScript.mainRender.materials.Length; i < count; i++)
                    {
                        lDefaultShaders.Add(m_playerScript.mainRender.materials[i].shader);    
                    }
                }
                // The outline shader is set after the defaults are captured, so the defaults hold
                // the shaders in place before outline mode.
                if (m_bOutlineMode){
                    set2OutlineShader();
                }
                // The saved outline color and width are pushed to the single material, or to each
                // material that has the property. Materials without it are skipped and only logged
                // in debug builds.
                if (m_playerScript.mainRender.materials.Length == 1) {
                    if (m_playerScript.mainRender.material.HasProperty("_OutlineColor")) {
                        m_playerScript.mainRender.material.SetColor("_OutlineColor", oLineColor);    
                    } else {
                        if (DebugInfo.DEBUG) {
                            Debug.Log(string.Format("New No [_OutlineColor] Property with ID:{0}", m_playerScript.configID));
                            Debug.Log(string.Format("New No [_OutlineColor] Shader : {0}", m_playerScript.mainRender.material.shader.name));
                        }
                    }

                    if (m_playerScript.mainRender.material.HasProperty("_Outline")) {
                        m_playerScript.mainRender.material.SetFloat("_Outline", fLineWidth);    
                    } else {
                        if (DebugInfo.DEBUG) {
                            Debug.Log(string.Format("New No [_Outline] Property with ID:{0}", m_playerScript.configID));
                            Debug.Log(string.Format("New No [_Outline] Shader : {0}", m_playerScript.mainRender.material.shader.name));
                        }
                    }
                } else {
                    for (int i = 0; i < m_playerScript.mainRender.materials.Length; i++) {
                        Material material = m_playerScript.mainRender.materials[i];
                        if (material.HasProperty("_OutlineColor")) {
                            material.SetColor("_OutlineColor", oLineColor);    
                        } else {
                            if (DebugInfo.DEBUG) {
                                Debug.Log(string.Format("New No [_OutlineColor] Property with ID:{0}", m_playerScript.configID));
                                Debug.Log(string.Format("New No [_OutlineColor] Shader : {0}", material.shader.name));
                            }
                        }
                        
                        if (material.HasProperty("_Outline")) {
                            material.SetFloat("_Outline", fLineWidth);    
                        } else {
                            if (DebugInfo.DEBUG) {
                                Debug.Log(string.Format("New No [_Outline] Property with ID:{0}", m_playerScript.configID));
                                Debug.Log(string.Format("New No [_Outline] Shader : {0}", material.shader.name));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the captured defaults with the current renderer's shaders. With no main
        /// renderer, the old capture is kept.
        /// </summary>
        protected void updateDefaultShader() {
            if (m_playerScript.mainRender != null) {
                defaultShader = m_playerScript.mainRender.material.shader;
                lDefaultShaders.Clear();
                for (int i = 0, count = m_playerScript.mainRender.materials.Length; i < count; i++) {
                    lDefaultShaders.Add(m_playerScript.mainRender.materials[i].shader);
                }
            }
        }
        
        
        public CollisionFlags getLastMoveCollisionFlags() {
            return m_lastMoveCollision;
        }
        
        /// <summary>
        /// Reports a hit only when the last move collided and a box collider exists. Otherwise
        /// hitPosition is left unchanged and false is returned.
        /// </summary>
        public bool getLastHitPosition(ref Vector3 hitPosition) {
            if(m_lastMoveCollision!=CollisionFlags.None && getBoxCollider()!=null) {
                hitPosition = m_lastHitPosition;
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// hitPosition is written only when the flag is true; the flag is returned either way.
        /// </summary>
        public bool getLastHitRoleOrNot(ref Vector3 hitPosition) {
            if(m_lastHitRoleOrNot) {
                hitPosition = m_lastHitRolePosition;
            }
            return m_lastHitRoleOrNot;
        }

        public bool getIsShowTime() {
            return m_isShowTime;
        }
        public bool getIsShowTimeReady() {
            return m_isShowTimeReady;
        }
        public bool getIsShowTimeComplete() {
            return m_isShowTimeComplete;
        }
        /// <summary>
        /// One SoundLocation is created and then updated with the current transform and height on
        /// each call, so every caller shares the same object.
        /// </summary>
        public SoundLocation getSoundLocation() {	// 声音定位
            if (m_soundLoc == null)
                m_soundLoc = new SoundLocation(m_playerTransform, getHeight());
            else
                m_soundLoc.setLocation(m_playerTransform, getHeight());
            return m_soundLoc;
        }

        /// <summary>
        /// Forwards the parameter to each audio of the current action, in list order.
        /// </summary>
        public void setSoundParams(string key, float value) {
            if(m_lActionAudios.Count>0) {
                for(int i=0,count=m_lActionAudios.Count;i<count;i++) {
                    m_lActionAudios[i].setParameterSelf( key, value) ;
                }
            }
        }

        public void triggerSound(bool forStop) {
            if(m_lActionAudios.Count>0) {
                for(int i=0,count=m_lActionAudios.Count;i<count;i++) {
                    m_lActionAudios[i].triggerSound(forStop);
                }
            }
        }

        /// <summary>
        /// The listener is asked for an agent only while none is set. The result can still be null
        /// if the listener does not provide one.
        /// </summary>
        public IFightAgent getFightAgent() {
            if(m_gameAgent == null && m_pListener!=null) {
                m_pListener.onRequestFightAgent(this);
            }
            return m_gameAgent;
        }
        public bool isCharacterType() {
            if(m_playerScript!=null) {
                return m_playerScript.isCharacterType();
            }
            return false;
        }

        public Vector3 getCenter() {
            if(m_playerScript!=null) {
                return m_playerScript.getCenter();
            }
            return Vector3.zero;
        }

        public Vector3 getGlobalCenter() {
            if(m_playerScript!=null) {
                return m_playerScript.getGlobalCenter();
            }
            return Vector3.zero;
        }
        
        /// <summary>
        /// Undoes combining: all active child renderers are enabled, including the root's own,
        /// which is then disabled and destroyed. Unity's Destroy takes effect at the end of the
        /// frame. Renderers on inactive children are not found, and nothing happens with fewer than
        /// two renderers.
        /// </summary>
        public void disassembleMesh() {
            GameObject  object_animation = m_playerScript.m_animationObject;
            
            //disassemble mesh to local mesh
            SkinnedMeshRenderer[] lSkinns = object_animation.GetComponentsInChildren<SkinnedMeshRenderer>();
            int nSkinns = lSkinns.Length;
            if (nSkinns < 2)
            {
                return;
            }
            
            //open all skinns
            SkinnedMeshRenderer k;
            for (int i=0;i<nSkinns;i++)
            {
                k = lSkinns[i];
                k.enabled = true;
            } 
            
            //close renderer
            if (null != object_animation.renderer)
            {
                object_animation.renderer.enabled = false;
            }
            
            //destory falgskin
            k = object_animation.GetComponent<SkinnedMeshRenderer>();
            if (null != k)
            {
                UnityEngine.Object.Destroy(k);
            }
        }

        /// <summary>
        /// A swing starts only while the angle is below the maximum: 1 swings one way (left) and -1
        /// the other.
        /// </summary>
        public void startSwing(bool bLeft = true) {
            if (swingAngle < maxSwingAngle)
            {
                m_nSwinging = bLeft ? 1 : -1;
            }
        }

        /// <summary>
        /// Has no effect when not swinging; otherwise the local rotation returns to resetRoate and
        /// the angle goes back to 0.
        /// </summary>
        public void stopSwing() {
            if (m_nSwinging == 0)
            {
                return;
            }
            m_nSwinging = 0;
            m_fbxTransform.localRotation = resetRoate;
            swingAngle = 0;
            
        }
        
        /// <summary>
        /// A magnitude of 2 keeps the direction but makes updateSwing stop once the rotation nears
        /// rest. A value of 0 becomes -2.
        /// </summary>
        public void lerp2stopSwing() {
            if (m_nSwinging > 0)
            {
                m_nSwinging = 2;
            } else {
                m_nSwinging = -2;
            }
        }
        
        /// <summary>
        /// Rotates by swingSpeed on each call, without time scaling. Quaternion.Angle is unsigned,
        /// so the swing passes through rest and the direction flips at maxSwingAngle on either
        /// side. In the easing state it stops when within 1 degree of rest: with a step of 5 and a
        /// maximum of 20, it reverses at 20 and stops on reaching 0.
        /// </summary>
        protected void updateSwing() {
            if (m_nSwinging == 0)
            {
                return;
            }
            
            if (m_nSwinging>0)
            {
                m_fbxTransform.Rotate(swingSpeed);
            } else {
                m_fbxTransform.Rotate(-swingSpeed);
            }

            swingAngle = Quaternion.Angle(m_fbxTransform.localRotation, resetRoate);
            if (swingAngle >= maxSwingAngle)
            {
                m_nSwinging = -m_nSwinging;
            }
            
            if (Math.Abs(m_nSwinging) > 1)
            {
                if (swingAngle < 1f)
                {
                    stopSwing();
                }
            }
        }

        public void resetCurrentFrame() {
            m_nFrameIndex = -1;
        }
        
        #region additional functions on 277
        public SceneTriggerArea getNPCArea() {
            if(m_playerScript!=null) {
                return m_playerScript.npcArea;
            }
            return null;
        }

        /// <summary>
        /// The value is kept even without a player script and is passed on when one exists.
        /// </summary>
        public void setIgnoreDistance(bool value) {
            m_ignoreDistance = value;
            if(m_playerScript!=null) {
                m_playerScript.setIgnoreDistance(m_ignoreDistance);
            }
        }

        /// <summary>
        /// Same pattern as setIgnoreDistance: stored locally and forwarded when a player script
        /// exists.
        /// </summary>
        public void setIgnoreTriggers(bool value) {
            m_ignoreTriggers = value;
            if(m_playerScript!=null) {
                m_playerScript.setIgnoreTriggers(m_ignoreTriggers);
            }
        }

        public void setCustomHideDistance(float near, float far) {
            if(m_playerScript!=null) {
                m_playerScript.setCustomHideDistance(near,far);
            }
        }

        public int getID() {
            return uid;
        }
        
        public string getObjName() {
            return m_playerScript != null ? m_playerScript.name : "none";
        }

        /// <summary>
        /// Entering switches the player script to a capsule whose center vector is built from
        /// offset.x, size.y and offset.y. A collision agent is then found or added, and the model
        /// is repositioned. Leaving disposes of the agent but does not switch the collider back.
        /// </summary>
        public void setInParkour(bool value, Vector3 size, Vector3 offset) {
            if(value) {
                if(m_playerScript!=null) {
                    //修正胶囊体 使其在碰撞眩晕状态不卡地形
                    m_playerScript.swithToCapsuleCollider(new Vector3(offset.x,size.y,offset.y),size.y,size.x);
                }
                //挂上碰撞检测代理
                if(m_collisionAgent == null) {
                    m_collisionAgent = m_playerObject.GetComponent<RoleSpriteCollisionAgent>();
                }
                if(m_collisionAgent == null) {
                    m_collisionAgent = m_playerObject.AddComponent<RoleSpriteCollisionAgent>();
                }
                if(m_collisionAgent!=null) {
                    // The center offset moves by half of any width beyond twice size.y. For size.x
                    // 3, size.y 1 and offset.x 0.5, the result is 0.5 + (3 - 2) * 0.5 = 1.0. When
                    // size.x is at most 2 * size.y, offset.x is used as is.
                    float a = offset.x + Mathf.Max(0, (size.x - size.y*2) *0.5f);//修正中点
                    m_collisionAgent.setCenterOffset(a);
                    m_collisionAgent.onRoleSpriteCollision = onRoleSpriteCollideInParkour;
                }
                //修正人物模型位置
                initGameobject(false,false);
                
            }else {
                //取消碰撞检测代理
                if(m_collisionAgent!=null) {
                    m_collisionAgent.dispose();
                }
                m_collisionAgent = null;
            }
        }
        /// <summary>
        /// Passes the agent's final angle and direction to the listener, if one is set.
        /// </summary>
        protected void onRoleSpriteCollideInParkour(RoleSpriteCollisionAgent collision) {
            if (null != m_pListener)
            {
                m_pListener.onCollisionInParkour(this, collision.finalAngle, collision.finalDir);
            }
        }

        /// <summary>
        /// Anchors differ only in height: head at getHeight, body at half of it and foot at zero.
        /// With a height of 2, that is y 2, 1 and 0.
        /// </summary>
        public void showHeadMagicEffect(GameObject effect, float duration, bool follow=true , UIStatic.UIDelegate<GameObject,object> callback = null , object param = null, bool autoDispose =false ) {
            showMagicEffect(new Vector3(0,getHeight(),0),effect,duration,follow,callback,param,autoDispose);
        }
        public void showBodyMagicEffect(GameObject effect, float duration, bool follow=true , UIStatic.UIDelegate<GameObject,object> callback = null , object param = null, bool autoDispose =false ) {
            showMagicEffect(new Vector3(0,getHeight() * 0.5f,0),effect,duration,follow,callback,param,autoDispose);
        }
        public void showBodyMagicEffectWithOffset(Vector3 offset, GameObject effect, float duration, bool follow=true , UIStatic.UIDelegate<GameObject,object> callback = null , object param = null, bool autoDispose =false ) {
            Vector3 v3 = new Vector3(0,getHeight() * 0.5f,0);;
            v3 += offset;
            showMagicEffect(v3, effect, duration,follow,callback,param,autoDispose);
        }
        public void showFootMagicEffect(GameObject effect, float duration, bool follow=true , UIStatic.UIDelegate<GameObject,object> callback = null , object param = null, bool autoDispose =false ) {
            showMagicEffect(Vector3.zero,effect,duration,follow,callback,param,autoDispose);
        }

        /// <summary>
        /// Only one effect is held at a time. A different effect first completes the current one,
        /// running its callback and then disposing of it or hiding it. Passing the same effect
        /// again only hides it and re-shows it, which restarts its timer without running the
        /// callback. The position is set at once and the duration is converted to milliseconds.
        /// </summary>
        protected void showMagicEffect(Vector3 offset, GameObject effect, float duration, bool follow=true , UIStatic.UIDelegate<GameObject,object> callback = null , object param = null, bool autoDispose =false ) {
            if(m_magicEffectGo != effect) {
                onMagicEffectComplete();
            }else {
                m_magicEffectGo.SetActive(false);
            }
            
            m_magicEffectGo = effect;
            m_magicEffectOffset = offset;
            m_magicEffectGo.transform.position = getPosition() + offset;
            m_magicEffectDurationMS = GlobalTimer.toMS(duration);
            m_magicEffectFollow = follow;
            m_magicEffectCallback = callback;
            m_magicParam = param;
            m_magicAutoDispose = autoDispose;
            m_magicEffectGo.SetActive(true);
            
            SceneEffectObject seo = m_magicEffectGo.GetComponent<SceneEffectObject>();
            if(seo!=null) {
                seo.playAudio();
            }
        }

        /// <summary>
        /// Completion happens on the call after the countdown reaches zero or below. With 100 ms
        /// left and 60 ms steps, the count goes 100, 40, -20, and the effect completes on the third
        /// call. A duration of 0 completes on the first call.
        /// </summary>
        protected void updateMagicEffect(float deltaTime) {
            if(m_magicEffectGo!=null) {
                if(m_magicEffectFollow) {
                    m_magicEffectGo.transform.position = getPosition() + m_magicEffectOffset;
                }
                if(m_magicEffectDurationMS>0) {
                    m_magicEffectDurationMS -= GlobalTimer.toMS(deltaTime);
                }else {
                    onMagicEffectComplete();
                }
            }
        }
        /// <summary>
        /// Same as updateMagicEffect, but the step is already in integer milliseconds.
        /// </summary>
        protected void updateMagicEffectWithMS(int deltaMS) {
            if(m_magicEffectGo!=null) {
                if(m_magicEffectFollow) {
                    m_magicEffectGo.transform.position = getPosition() + m_magicEffectOffset;
                }
                if(m_magicEffectDurationMS>0) {
                    m_magicEffectDurationMS -= deltaMS;
                }else {
                    onMagicEffectComplete();
                }
            }
        }

        /// <summary>
        /// The callback is cleared before it runs, so it fires at most once even if it re-enters.
        /// If the callback installed a different effect, that effect is left running and the old
        /// one is not cleaned up here. With no effect set, this does nothing.
        /// </summary>
        protected void onMagicEffectComplete() {
            GameObject go = m_magicEffectGo;
            if(m_magicEffectCallback!=null) {
                UIStatic.UIDelegate<GameObject,object> cb = m_magicEffectCallback;
                m_magicEffectCallback = null;
                cb(m_magicEffectGo,m_magicParam);
                if(m_magicEffectGo!=go) {
                    return;
                }
            }

            if(m_magicEffectGo!=null) {
                SceneEffectObject seo = m_magicEffectGo.GetComponent<SceneEffectObject>();
                if (seo!=null && seo.stopAudioOnComplete) {
                    seo.stopAudio();
                }
                
                // Auto-dispose destroys the effect. Otherwise it is unparented and hidden so the
                // caller can reuse it.
                if(m_magicAutoDispose) {
                    UIWrapperHelper.instance.destroy(m_magicEffectGo,true,true);
                }else {
                    m_magicEffectGo.transform.parent = null;
                    m_magicEffectGo.SetActive(false);
                }
                
                m_magicEffectGo = null;
            }
        }

        public void usefulAnimaitons(List<string> anis) {
            m_playerScript.updateUsefulAnimations(anis);
        }

        //是否需要创建ai（死亡或爆炸的临时表现）
        public bool needAI() {
            if(m_playerScript!=null) {
                return m_playerScript.needAI;
            }
            return false;
        }

        /// <summary>
        /// The target center height is m_fCapsuleCenterY + offset. When grounded and the center
        /// moves down by ff, the body is raised by ff so the capsule stays in the same place in the
        /// world. For a base of 1, a current center of 1.5 and an offset of 0, the body rises 0.5
        /// and the center becomes 1. Raising the center leaves the body where it is.
        /// </summary>
        public void setCapsuleOffset( float offset ) {
            if( null == m_playerTransform ) {
                return;
            }
            if( null != m_charController ) {
                if( m_charController.center.y == ( m_fCapsuleCenterY + offset )) {
                    return;
                }
                ff = m_charController.center.y-(m_fCapsuleCenterY + offset);
                if ( m_hitGround && ff > 0)
                {
                    m_playerTransform.position = new Vector3(m_playerTransform.position.x, m_playerTransform.position.y + (m_charController.center.y - ( m_fCapsuleCenterY + offset )), m_playerTransform.position.z );
                }
                m_charController.center = new Vector3(m_charController.center.x, m_fCapsuleCenterY + offset, m_charController.center.z);
            }
        }
        
        public Vector3 getOriginalRotation() {
            if(m_playerScript!=null) {
                return m_playerScript.getOriginalRotation();
            }
            return Vector3.zero;
        }
        
        /// <summary>
        /// Falls back to Vector3.one, a scale that changes nothing, rather than zero.
        /// </summary>
        public Vector3 getAniOriginalScale() {
            if(m_playerScript!=null) {
                return m_playerScript.getAniOriginalScale();
            }
            return Vector3.one;
        }
        
        /// <summary>
        /// Without a player script this returns an empty Bounds with zero center and size.
        /// </summary>
        public Bounds getHitBounds() {
            if(m_playerScript!=null) {
                return m_playerScript.getHitBounds();
            }
            return default(Bounds);
        }
        public Bounds getAttackBounds() {
            if(m_playerScript!=null) {
                return m_playerScript.getAttackBounds();
            }
            return default(Bounds);
        }
        /// <summary>
        /// Without a player script, nCount is set to 0 and null is returned.
        /// </summary>
        public Bounds[] getDetaileAttackBoundes(ref int nCount) {
            if(m_playerScript!=null) {
                return m_playerScript.getDetaileAttackBoundes(ref nCount);
            }
            nCount = 0;
            return null;
        }
        #endregion

    }

}
