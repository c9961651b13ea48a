/*
 * Registers as "BAND_PROXY" and turns one confirmed request ID into "CREATE_GANG_END" and one
 * error code into "CANCEL_APPLY_ERROR". It subscribes to no protocol responses, so
 * processReceiveProtocolResponse reads the ID and does nothing with it.
 */
namespace CyviDor
{
	using System.Collections.Generic;
	using PureMVC.Patterns;
	using com.bridano.v2.character;
	
	
	public class BandProxy : BaseKeepConnectionProxy
	{
		public BandProxy()
			:base("BAND_PROXY")
		{
			
		}
		
		public void onSkipDay()
		{
		}
		
		public override void doResetModel ()
		{
			
		}
		
		#region BaseKeepConnectionProxy method
		protected override List<int> interestNeedConformRequestIDs ()
		{
			// Holds a single ID. It must match the ID tested in processReceiveNeedConformRequest,
			// or this proxy sends nothing for it.
			List<int> listIds = new List<int>();

			listIds.Add(18434);

			return listIds;
		}
		
		protected override void processReceiveNeedConformRequest (IDomainMessageProtocolRequest request)
		{
			int id = request.getMessageID();
			
			if(id == 18434)
			{
				this.SendNotification("CREATE_GANG_END");
			}
		}
		
		protected override List<int> interestErrorCodes ()
		{
			List<int> listIds = new List<int>();
			
			listIds.Add(-989855713);
			
			return listIds;
		}
		
		protected override void processErrorCode (int errorCode, IDomainMessageProtocolRequest request)
		{
			// Any other code reaching this method sends nothing.
			if(errorCode == -989855713)
			{
				this.SendNotification("CANCEL_APPLY_ERROR");
			}
		}

		

		protected override List<int> interestProtocolResponseIDs ()
		{
			List<int> listProtocolResponseIds = new List<int>();

			return listProtocolResponseIds;
		}
		
		protected override void processReceiveProtocolResponse (IDomainMessageProtocolResponse response, IDomainMessageProtocolRequest request)
		{
			int id = response.getMessageID();

		}
		#endregion
	}
}
