/*
 * Holds the texts and audio names for one task, read from a single XML element after the base
 * initialisation. The fields cover talk text and audio for the accept, doing and commit stages,
 * plus hint text for accept, complete, commit and an event. Each getter returns its stored string
 * unchanged, so callers get whatever getXmlAttribute produced for that attribute.
 */
using System.Security;
using UnityEngine;

namespace CyviDor
{
	public class LanguageTaskConfigData : BaseXmlConfigData
	{
		public LanguageTaskConfigData(SecurityElement xmlObj)
			: base(xmlObj)
		{ }

		public override void initData(SecurityElement xmlObj)
		{
			base.initData(xmlObj);
			// Each attribute is read on its own, with no check that a stage's talk, hint and audio
			// are all present together.
			this.m_acceptTalk = ConfigDataUtility.getXmlAttribute(xmlObj, "accept_talk");
			this.m_doingTalk = ConfigDataUtility.getXmlAttribute(xmlObj, "doing_talk");
			this.m_commitTalk = ConfigDataUtility.getXmlAttribute(xmlObj, "commit_talk");
			this.m_acceptHint = ConfigDataUtility.getXmlAttribute(xmlObj, "accept_hint");
			this.m_completeHint = ConfigDataUtility.getXmlAttribute(xmlObj, "complete_hint");
			this.m_commitHint = ConfigDataUtility.getXmlAttribute(xmlObj, "commit_hint");
			this.m_eventHint = ConfigDataUtility.getXmlAttribute(xmlObj, "event_hint");
			this.m_acceptAudio = ConfigDataUtility.getXmlAttribute(xmlObj, "accept_audio");
			this.m_doingAudio = ConfigDataUtility.getXmlAttribute(xmlObj, "doing_audio");
			this.m_commitAudio = ConfigDataUtility.getXmlAttribute(xmlObj, "commit_audio");
		}

		public string getAcceptTalk()
		{
			return this.m_acceptTalk;
		}

		public string getDoingTalk()
		{
			return this.m_doingTalk;
		}

		public string getCommitTalk()
		{
			return this.m_commitTalk;
		}

		public string getAcceptHint()
		{
			return this.m_acceptHint;
		}

		public string getCompleteHint()
		{
			return this.m_completeHint;
		}

		public string getCommitHint()
		{
			return this.m_commitHint;
		}

		public string getEventHint()
		{
			return this.m_eventHint;
		}

		public string getAcceptAudio()
		{
			return this.m_acceptAudio;
		}

		public string getDoingAudio()
		{
			return this.m_doingAudio;
		}

		public string getCommitAudio()
		{
			return this.m_commitAudio;
		}

		/// <summary>
		/// Fields start as empty strings and are replaced on every initData call.
		/// </summary>
		private string m_acceptTalk = string.Empty;
		private string m_doingTalk = string.Empty;
		private string m_commitTalk = string.Empty;
		private string m_acceptHint = string.Empty;
		private string m_completeHint = string.Empty;
		private string m_commitHint = string.Empty;
		private string m_eventHint = string.Empty;
		private string m_acceptAudio = string.Empty;
		private string m_doingAudio = string.Empty;
		private string m_commitAudio = string.Empty;
	}
}
