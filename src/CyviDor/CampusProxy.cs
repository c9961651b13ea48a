/*
 * Links the campus screens to the server. Public methods build request messages and send each one
 * with sendMessage, using the message's own id field as the protocol ID. The three interest lists
 * name the confirmed request IDs and response IDs this proxy handles. The two process overrides
 * branch on the message ID and cast the body to the matching message type. They then either store
 * data on the campus application controller or pass the body on as a notification. Each listed ID
 * has a branch in its dispatcher, so adding an ID means editing both the list and the if-chain.
 */
namespace CyviDor
{
    using com.bridano.v2.campus;
    using System.Collections.Generic;

    public class CampusProxy : BaseKeepConnectionProxy
    {
        public CampusProxy() : base("CAMPUS_PROXY")
        {
        }

        protected override List<int> interestErrorCodes()
        {
            // The list is empty, so this proxy names no error codes of interest.
            List<int> listErrors = new List<int>();
            return listErrors;
        }

        protected override List<int> interestNeedConformRequestIDs()
        {
            List<int> listRequestIds = new List<int>();
            // Each ID has a branch in processReceiveNeedConformRequest: 6663 forwards the grade,
            // 6659 signals game start, and 6669 shows a prompt.
            listRequestIds.Add(6663);
            listRequestIds.Add(6659);
            listRequestIds.Add(6669);
            return listRequestIds;
        }

        protected override List<int> interestProtocolResponseIDs()
        {
            List<int> listProtocolResponseIds = new List<int>();
            // Each response ID here maps to one private handler in processReceiveProtocolResponse.
            listProtocolResponseIds.Add(6657);
            listProtocolResponseIds.Add(6660);
            listProtocolResponseIds.Add(6662);
            listProtocolResponseIds.Add(6668);
            listProtocolResponseIds.Add(6666);
            listProtocolResponseIds.Add(6665);

            return listProtocolResponseIds;
        }

        private void onFetchCampusInfo(MessageCampusInfoNoti msg)
        {
            // The info is stored on the controller before notifying, so listeners of
            // "GET_CAMPUS_INFO_NOTI" find the new data already in place.
            AppCC.instance.campusApplicationcontroller().setCampusBaseInfo(msg);
            this.SendNotification("GET_CAMPUS_INFO_NOTI");
        }

        private void onStartGameNoti(MessageStartGameNoti msg)
        {
            // A body that did not cast to MessageStartGameNoti arrives here as null and is
            // dropped.
            if (msg == null)
            {
                return;
            }
            int gametype = msg.gameid;
            int entrance = msg.grade;
            ConfigDataManagerCenter configCenter = ConfigDataManagerCenter.getInstance();
            // Table 0x5e is keyed by the game ID from the message. With no matching row there is
            // no copy ID, so nothing is stored or sent.
            CampusGameTempleteConfigData data = (CampusGameTempleteConfigData) configCenter.getData(0x5e, gametype);
            if (data == null)
            {
                return;
            }
            int copyId = data.getCopyId();
            // The copy ID is recorded on the controller first, then sent as the body of
            // "ENTER_CAMPUS_COPY".
            AppCC.instance.campusApplicationcontroller().setCurCopyId(copyId);
            this.SendNotification("ENTER_CAMPUS_COPY", copyId);
        }

        private void onEndGameNoti(MessageEndGameNoti msg)
        {
            this.SendNotification("END_CAMPUS_GAME_NOTI", msg);
        }

        private void onLoopStartNoti(MessageCampusSetStartNoti msg)
        {
            // These loop and entrance handlers forward the message unchanged, using the lower-case
            // sendNotification with an empty type string.
            this.sendNotification("LOOP_START_GAME_NOTI", msg, "");
        }

        private void onLoopStatInfoNoti(MessageCampusGameInfoNoti msg)
        {
            this.sendNotification("LOOP_GAME_STATINFO_NOTI", msg, "");
        }

        private void onRandomEntranceNoti(MessageRandomEntranceOpenNoti msg)
        {
            this.sendNotification("RANDOM_CAMPUS_ENTRANCE_NOTI", msg, "");
        }

        protected override void processErrorCode(int errorCode, IDomainMessageProtocolRequest request)
        {
            if (errorCode == 0x186a0)
            {
            }
        }

        protected override void processReceiveNeedConformRequest(IDomainMessageProtocolRequest request)
        {
            int id = request.getMessageID();
            if (id == 6663)
            {
                // The body is cast back to the grade request built in enterGrade, so the grade
                // passed on is the one the client asked for.
                MessageEnterGradeRquest msg = request.getRequestBody() as MessageEnterGradeRquest;
                this.sendNotification("ENTER_CAMPUS_GRADE_END", msg.gradeid, "");
            }
            else if (id == 6659)
            {
                this.sendNotification("START_CAMPUS_GAME_END", null, "");
            }
            else if (id == 6669)
            {
                // Nothing from the request is used; only a prompt with common string 0x2a9 is
                // shown.
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(0x2a9, new object[0]), true, PromptDefine.AudioStyle.Common);
            }
        }

        protected override void processReceiveProtocolResponse(IDomainMessageProtocolResponse response, IDomainMessageProtocolRequest request)
        {
            int id = response.getMessageID();

            if (id == 6657)
            {
                // Each body is cast with as, so a mismatched type becomes null. Of the handlers,
                // only onStartGameNoti tests for null.
                this.onFetchCampusInfo(response.getResponseBody() as MessageCampusInfoNoti);
            }
            else if (id == 6660)
            {
                this.onStartGameNoti(response.getResponseBody() as MessageStartGameNoti);
            }
            else if (id == 6662)
            {
                this.onEndGameNoti(response.getResponseBody() as MessageEndGameNoti);
            }
            else if (id == 6668)
            {
                this.onLoopStartNoti(response.getResponseBody() as MessageCampusSetStartNoti);
            }
            else if (id == 6666)
            {
                this.onLoopStatInfoNoti(response.getResponseBody() as MessageCampusGameInfoNoti);
            }
            else if (id == 6665)
            {
                this.onRandomEntranceNoti(response.getResponseBody() as MessageRandomEntranceOpenNoti);
            }
        }

        public void fetchCampusInfo()
        {
            MessageGetCampusInfo msg = new MessageGetCampusInfo();
            this.sendMessage(msg.id, msg);
        }

        public void randomEntrance(int grade, int entranceId)
        {
            MessageRandomEntranceOpenRequest msg = new MessageRandomEntranceOpenRequest();
            msg.grade = grade;
            msg.entrance = entranceId;
            this.sendMessage(msg.id, msg);
        }

        /// <summary>
        /// Sends a request the caller has already filled in; the overload below builds one from
        /// plain values.
        /// </summary>
        public void startGame(MessageStartGameRequest req)
        {
            this.sendMessage(req.id, req);
        }

        public void startGame(int type, int entrance, int grade)
        {
            MessageStartGameRequest msg = new MessageStartGameRequest();
			msg.entrance = entrance;
            msg.gametype = type;
            msg.grade = grade;
			this.sendMessage(msg.id, msg);
        }

        public void endGame(int result)
        {
            MessageEndGameRequest msg = new MessageEndGameRequest();
            msg.result = result;
            this.sendMessage(msg.id, msg);
        }

        public void enterGrade(int grade)
        {
            MessageEnterGradeRquest msg = new MessageEnterGradeRquest();
            msg.gradeid = grade;
			this.sendMessage(msg.id, msg);
        }

        public void loopGameResult(int loopid, int result, bool isTimeOut)
        {
            // Only a player in a team with an ID above zero reports a loop result; otherwise
            // nothing is sent. The team ID is not put into the message.
            int teamid = AppCC.instance.teamController.getMyTeamID();
            if (teamid <= 0)
            {
                return;
            }
            MessageCampusSetResult msg = new MessageCampusSetResult();
            msg.setid = loopid;
            msg.result = result;
            msg.is_timeout = isTimeOut;
            this.sendMessage(msg.id, msg);
        }

        public void buyGameCount()
        {
            MessageBuyCampusGameCountRequest msg = new MessageBuyCampusGameCountRequest();
            this.sendMessage(msg.id, msg);
        }
    }
}
