/*
 * Keeps four lists of effect ids for a skill, filled from attack_effect, body_effect, hit_effect
 * and missile_effect by getIntListAttribute.
 */
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
  public class SkillEffectsConfig : BaseXmlConfigData
  {

    public List<int> m_lAttackEffects;

    public List<int> m_lBodyEffects;

    public List<int> m_lHitEffects;

    public List<int> m_lMissileEffects;

    public SkillEffectsConfig(SecurityElement xmlObj) : base(xmlObj)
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
