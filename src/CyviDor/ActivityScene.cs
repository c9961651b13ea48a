/*
 * Keeps a scene's list of monster sprite configs and finds one by config ID; the
 * ISceneCustomPartData lifecycle hooks are empty virtual methods for subclasses to override.
 */
using System.Collections.Generic;
using UnityEngine;

using ICSharpCode.SharpZipLib.Zip;
using LitJson;


namespace CyviDor
{
    public class ActivityScene : MonoBehaviour, ISceneCustomPartData
    {
        public List<RoleSpriteConfig> monsters = new List<RoleSpriteConfig>();

        /// <summary>
        /// Scans the list in order and skips null entries; the first entry whose configID matches
        /// is returned, and null is returned when the list is empty or has no match.
        /// </summary>
        public RoleSpriteConfig getMonster(int configID)
        {
            if (monsters.Count > 0)
            {
                for (int i = 0, max = monsters.Count; i < max; i++)
                {
                    if (monsters[i] == null)
                    {
                        continue;
                    }
                    if (monsters[i].configID == configID)
                    {
                        return monsters[i];
                    }
                }
            }
            return null;
        
        }

        public virtual void onInit()
        {
        }

        public virtual void onPrepared()
        {

        }


        public virtual void onUnInit()
        {

        }

    }

}
