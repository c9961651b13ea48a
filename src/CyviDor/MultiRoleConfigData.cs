/*
 * Builds one role entry directly in its constructor from an XML element. The entry holds target
 * role, section, a show condition, idle, walk and run actions, speeds, attack and skill lists, a
 * protect pair, guide ids, the next role in the chain and an AI id. Behavior names from the XML
 * are converted to action ids through the PlayerBehaviorDefine singleton as each one is read, so
 * that singleton must be ready before any entry is built. All fields are public and are assigned
 * in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

namespace CyviDor
{
    public class MultiRoleConfigData : BaseXmlConfigData
    {
        public int targetRoleID;        //目标角色
        public int section;             //区域
        public KeyValuePair showCondition;  //条件类型, 条件数量

        public int idleBehavior;        //待机proto
        public int walkBehavior;    //移动proto
        public int runBehavior; //移动proto
        public Vector2 walkSpeed;
        public Vector2 runSpeed;
        public List<int>commonAttackList;
        public List<int> skillAttackList;
        public KeyValuePair protectKeyValue;
        /// <summary>
        ///  <para>演出流程id</para>
        ///  <para> 1联机登录</para>
        ///  <para> 2欢迎下船</para>       
        ///  <para> 3古塔开场</para>
        /// </summary>
        public int showGuideID;         
        public int hideGuideID;
        public int nextRoleID; //下一个演出角色

        public int aiID;
        /// <summary>
        /// xmlObj对应第一个发送的角色Role的数据
        /// </summary>
        public MultiRoleConfigData(SecurityElement xmlObj):base(xmlObj)
        {
            // Every int here comes from getIntXmlAttribute rather than int.Parse, unlike the other
            // config classes, so that helper's handling of a missing attribute applies.
            m_id = ConfigDataUtility.getIntXmlAttribute(xmlObj , "id");
            targetRoleID = ConfigDataUtility.getIntXmlAttribute(xmlObj , "role_id");   
            section = ConfigDataUtility.getIntXmlAttribute(xmlObj , "section");   
            // The show condition starts as -1/-1 before parseKeyValuePair fills it from
            // show_condition, with '|' as the delimiter argument.
            showCondition = new KeyValuePair();
            showCondition.key = -1;
            showCondition.value = -1;
            string value = ConfigDataUtility.getXmlAttribute(xmlObj , "show_condition");
            ConfigDataUtility.parseKeyValuePair(value ,ref showCondition , '|' );   
                        
            value = ConfigDataUtility.getXmlAttribute(xmlObj , "idle");
            //define已经设置在proto的值，这里要动态去从proto转换
            idleBehavior = PlayerBehaviorDefine.getInstance().getActionIDyBehaviorName(value);

            value = ConfigDataUtility.getXmlAttribute(xmlObj , "walk");
            walkBehavior = PlayerBehaviorDefine.getInstance().getActionIDyBehaviorName(value);
            value = ConfigDataUtility.getXmlAttribute(xmlObj , "run");
            runBehavior = PlayerBehaviorDefine.getInstance().getActionIDyBehaviorName(value);
            walkSpeed = new Vector2();
            runSpeed = new Vector2();
            // Each speed is parsed into a Vector2 by parsePoint from its own attribute text.
            ConfigDataUtility.parsePoint(ConfigDataUtility.getXmlAttribute(xmlObj , "walk_speed") ,ref walkSpeed );   
            ConfigDataUtility.parsePoint(ConfigDataUtility.getXmlAttribute(xmlObj , "run_speed") ,ref runSpeed );   
            commonAttackList = new List<int>();
            skillAttackList = new List<int>();
            // The two attack lists are read with xmlObj.Attribute directly, not with
            // getXmlAttribute.
            ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("common_attack_list"), ref this.commonAttackList);
            ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("skills_attack_list"), ref this.skillAttackList);   

            protectKeyValue = new KeyValuePair();
            protectKeyValue.key = -1;
            protectKeyValue.value = 0;
            value = ConfigDataUtility.getXmlAttribute(xmlObj , "show_condition");
            ConfigDataUtility.parseKeyValuePair(value ,ref protectKeyValue , '|' );  
            
            // A fresh protect pair with 0/0 defaults is filled from the protect attribute, and
            // this is the value the field keeps.
            protectKeyValue = new KeyValuePair();
            protectKeyValue.key = 0;
            protectKeyValue.value = 0;
            value = ConfigDataUtility.getXmlAttribute(xmlObj , "protect");
            ConfigDataUtility.parseKeyValuePair(value ,ref protectKeyValue , '|' );   
            
            // The XML attribute name here is show-guide_id, with a hyphen, so the data must use
            // that exact spelling.
            showGuideID = ConfigDataUtility.getIntXmlAttribute(xmlObj , "show-guide_id");   
            hideGuideID = ConfigDataUtility.getIntXmlAttribute(xmlObj , "hide_guide_id");   

            nextRoleID = ConfigDataUtility.getIntXmlAttribute(xmlObj , "next_role_id");   

            aiID = ConfigDataUtility.getIntXmlAttribute(xmlObj , "ai_id");   
           
         }
  }
}
