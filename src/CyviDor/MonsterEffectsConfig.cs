/*
 * Keeps four integer lists of effect ids for a monster (attack, body, hit and missile), each read
 * by getIntListAttribute from the matching *_effect attribute.
 */
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
  public class MonsterEffectsConfig : BaseXmlConfigData
  {

    public List<int> m_lAttackEffects;

    public List<int> m_lBodyEffects;

    public List<int> m_lHitEffects;

    public List<int> m_lMissileEffects;

    public MonsterEffectsConfig(SecurityElement xmlObj) : base(xmlObj)
    {
      // Each list is created here and later passed by ref to getIntListAttribute in initData.
      this.m_lAttackEffects = new List<int>();
      this.m_lBodyEffects = new List<int>();
      this.m_lHitEffects = new List<int>();
      this.m_lMissileEffects = new List<int>();
    }

    public override void initData(SecurityElement xmlObj)
    {
      ConfigDataUtility.getIntListAttribute(xmlObj, "attack_effect", ref this.m_lAttackEffects);
      ConfigDataUtility.getIntListAttribute(xmlObj, "body_effect", ref this.m_lBodyEffects);
      ConfigDataUtility.getIntListAttribute(xmlObj, "hit_effect", ref this.m_lHitEffects);
      ConfigDataUtility.getIntListAttribute(xmlObj, "missile_effect", ref this.m_lMissileEffects);
    }
  }
}
