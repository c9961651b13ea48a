/*
 * Links a proxy to the keep-connection controller. doInitialize registers the proxy as a protocol
 * listener. The three listInterest methods expose the message IDs and error codes a subclass
 * returns, and the three public onReceive callbacks forward straight to the matching protected
 * process hooks. sendMessage wraps a protobuf body in a request flagged as needing a response and
 * sends it through the same controller. Subclasses override only the protected interest and
 * process methods.
 */
using System.Collections.Generic;
using ProtoBuf;
using PureMVC.Interfaces;


namespace CyviDor
{
	public class BaseKeepConnectionProxy:BaseApplicationModelProxy,IKeepConnectionApplicationControllerEventListener,IApplicationModel
	{
		public BaseKeepConnectionProxy (string proxyName):base(proxyName)
		{
		}

		protected virtual void processReceiveProtocolResponse(IDomainMessageProtocolResponse response,IDomainMessageProtocolRequest request)
		{
			
		}

		protected virtual void processReceiveNeedConformRequest(IDomainMessageProtocolRequest request)
		{
			
		}

		protected virtual void processErrorCode(int errorCode,IDomainMessageProtocolRequest request)
		{
			
		}

		protected virtual List<int> interestProtocolResponseIDs()
		{
			return null;	
		}

		protected virtual List<int> interestNeedConformRequestIDs()
		{
			return null;	
		}

		protected virtual List<int> interestErrorCodes()
		{
			return null;	
		}

		public List<int> listInterestResponseIDs ()
		{
			// This always returns a new list: empty when the subclass returns null, otherwise a
			// copy. Callers never get null, and changes to the result never reach the subclass's
			// list. The two methods below follow the same rule.
			List<int> list=new List<int>();
			
			List<int> ls=interestProtocolResponseIDs();
			
			if(ls!=null)
			{
				foreach(int v in ls)
				{
					list.Add(v);	
				}	
			}
			return list;
		}

		public List<int> listInterestNeedConformRequestIDs ()
		{
			List<int> list=new List<int>();
			
			List<int> ls=interestNeedConformRequestIDs();
			
			if(ls!=null)
			{
				foreach(int v in ls)
				{
					list.Add(v);	
				}	
			}
			return list;
		}

		public List<int> listInterestErrorCodes()
		{
			List<int> list=new List<int>();
			
			List<int> ls=interestErrorCodes();
			
			if(ls!=null)
			{
				foreach(int v in ls)
				{
					list.Add(v);	
				}	
			}
			return list;
		}

		public void onReceiveSocketProtocolResponse (IDomainMessageProtocolResponse response, IDomainMessageProtocolRequest request)
		{
			processReceiveProtocolResponse(response,request);
		}

		public void onReceiveSocketProtocolConform (IDomainMessageProtocolRequest request)
		{
			processReceiveNeedConformRequest(request);
		}

		public void onReceiveErrorCode (int errorCode, IDomainMessageProtocolRequest request)
		{
			processErrorCode(errorCode,request);
		}

		/// <summary>
		/// msgID is unboxed with an int cast. A boxed int works, but a boxed value of another
		/// numeric type, such as long, throws InvalidCastException.
		/// </summary>
		public void sendMessage(object msgID,IExtensible  msg)
		{
			BaseDomainMessageProtocolRequest req=new BaseDomainMessageProtocolRequest();
			req.setMessageID((int)msgID);
			req.setRequestBody(msg);
			req.flagNeedResponse();
			ApplicationControllerCenter.getInstance().keepConnectionApplicationController().sendProtocolRequest(req);
		}

		public override bool doInitialize ()
		{
			// The proxy is registered as itself, so the controller holds this instance as the
			// listener for its onReceive callbacks.
			ApplicationControllerCenter.getInstance().keepConnectionApplicationController().registerProtocolListener(this);
			return true;
		}
		
		public override void doResetModel ()
		{
			
		}
	}
}
