/*
 * Keeps a local list of previously used accounts with their server address and port, plus a run
 * step and a last-login value, persisted to Users.xml under the persistent data path. doInitialize
 * loads the file and must run before the other methods, since it creates the user list and sets
 * the path that saveUsersInfo writes to. updateLocalInfo moves the current account to the front of
 * the list and rewrites the whole file.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Security;
using Mono.Xml;
using UnityEngine;

namespace CyviDor
{
    public class LocalinfoApplicationController : IApplicationController,ILocalinfoApplicationController
    {	
    	public const char LOG_SPLIT = '\0';

    	private int m_nLocalStep;
    	private int m_nLocalLastLogin;
    	protected List<LocalUserinfo> m_lLocalUsers;
        

        /// <summary>
        /// This is set only by loadUsersList, so it stays null until doInitialize runs.
        /// </summary>
        protected string USER_FILE;
        protected string LOG_FILE;

    	public LocalinfoApplicationController()
        {
           
    	}

        public  List<LocalUserinfo> getLocalUserNames()
        {
            return m_lLocalUsers;
        }

        public  bool doInitialize()
        {
    		m_nLocalStep = 0;
            loadUsersList();
            return true;
        }
        public void doResetController()
        {

        }
        
    	///////////////////////////////////////////////////////////////////////////////////////
    	// 本地配置文件区域
    	///////////////////////////////////////////////////////////////////////////////////////
    	public  int getLocalRunStep()
    	{
    		return m_nLocalStep;
    	}

        public  void setLocalRunStep(int nStep)
        {
            m_nLocalStep = nStep;
        }

    	public  int getLocalLastLogin()
        {
            return m_nLocalLastLogin;
        }

    	/// <summary>
    	/// Keeps the list most-recent-first with no duplicate names. A match at index 0 only has
    	/// its address updated in place. A match further down is removed and the new entry is
    	/// inserted at the front. For example, appending B to [A,B,C] gives [B,A,C].
    	/// </summary>
    	public  void appendUser(LocalUserinfo user)
        {
            for (int i = m_lLocalUsers.Count, j=0; j < i; j++)
            {
                if (m_lLocalUsers[j].sUserName.Equals(user.sUserName))
                {
                    if (j == 0)
                    {
                        m_lLocalUsers[j].sIp = user.sIp;
                        m_lLocalUsers[j].port = user.port;
                        return;
                    }
                    else
                    {
                        m_lLocalUsers.RemoveAt(j);
                    }
                    // Stops at the first match, because after RemoveAt the cached count i no
                    // longer matches the list.
                    break;
                }
            }
            m_lLocalUsers.Insert(0, user);
        }

        // 加载用户列表
        private bool loadUsersList()
    	{
            USER_FILE = Application.persistentDataPath + "/Users.xml";
            m_lLocalUsers = new List<LocalUserinfo>();
    		// A missing file leaves an empty list and returns true. An unparsable file, or a root
    		// without children, returns false with the list still empty.
    		if (File.Exists (USER_FILE))
                   
            {
                string xmlContent = File.ReadAllText(USER_FILE);
                SecurityParser _parser = new SecurityParser ();
                try {
                    _parser.LoadXml(xmlContent);
                } catch {
                    return false;
                }
                SecurityElement _userElem = _parser.ToXml();
                if (_userElem == null || _userElem.Children == null)
                {
                    return false;
                }

                m_nLocalStep = ConfigDataUtility.getIntXmlAttribute(_userElem, "step");
                m_nLocalLastLogin = ConfigDataUtility.getIntXmlAttribute(_userElem, "last_login");
                int nLength = _userElem.Children.Count;
                for (int i = 0; i < nLength; i ++)
                {
                    SecurityElement _userElemv = (SecurityElement)_userElem.Children[i];
                    if ("User" == _userElemv.Tag)
                    {
    					LocalUserinfo _username = new LocalUserinfo();
    					_username.sUserName = ConfigDataUtility.getXmlAttribute(_userElemv,"name");
                        _username.sIp = ConfigDataUtility.getXmlAttribute(_userElemv, "ip");
                        _username.port = ConfigDataUtility.getIntXmlAttribute(_userElemv, "port");
                        // Entries with no name attribute are skipped.
                        if (!string.IsNullOrEmpty(_username.sUserName))
                        {
                            m_lLocalUsers.Add(_username);
                        }
                    }
                }
            }

            return true;
    	}

     	// curLogin 为当前一次登陆的时间
        public  void updateLocalInfo(int curLogin)
        {
    		// Zero or a negative value leaves the stored last-login value unchanged.
    		if (curLogin > 0)
    		{
    			m_nLocalLastLogin = curLogin;
    		}

            LocalUserinfo user = new LocalUserinfo();
            user.sUserName = GameCommonInfo.ACCOUNT_ID;
            user.sIp = GameCommonInfo.SERVER_IP;
            user.port = GameCommonInfo.SERVER_PORT;
            appendUser(user);
            saveUsersInfo();
        }

        /// <summary>
        /// Builds the whole document from memory each time. The root carries step and last_login,
        /// followed by one User child per entry in list order.
        /// </summary>
        public  bool saveUsersInfo()
        {
    		Eltania.XmlDocument _doc = new Eltania.XmlDocument();
            Eltania.XmlElement _list = _doc.CreateElement("Users");
            _list.SetAttribute("step", m_nLocalStep);
            _list.SetAttribute("last_login", m_nLocalLastLogin);

            int nCurUsers = m_lLocalUsers.Count;
    		for(int i = 0; i < nCurUsers; i ++)
    		{
    			Eltania.XmlElement _elem = _doc.CreateElement("User");
    			_elem.SetAttribute("name", m_lLocalUsers[i].sUserName);
                _elem.SetAttribute("ip", m_lLocalUsers[i].sIp);
                _elem.SetAttribute("port", m_lLocalUsers[i].port);
                _list.AppendChild(_elem);
    		}
            _doc.AppendChild(_list);
            _doc.Save(USER_FILE);
    		return true;
    	}

        public bool hasLocalInfo()
        {
            return m_lLocalUsers != null && m_lLocalUsers.Count > 0;
        }
    }
}
