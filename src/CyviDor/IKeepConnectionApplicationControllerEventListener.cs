/*
 * A protocol listener declares, as int lists, the response ids, confirm-needing request ids and
 * error codes it wants. It receives a callback for each. Response and error callbacks also carry
 * the request.
 */
using System.Collections.Generic;

namespace CyviDor
{
    public interface IKeepConnectionApplicationControllerEventListener
    {
        List<int> listInterestResponseIDs();
        List<int> listInterestNeedConformRequestIDs();
        List<int> listInterestErrorCodes();
        void onReceiveSocketProtocolResponse(IDomainMessageProtocolResponse response, IDomainMessageProtocolRequest request);
        void onReceiveSocketProtocolConform(IDomainMessageProtocolRequest request);

        void onReceiveErrorCode(int errorCode, IDomainMessageProtocolRequest request);
    }
}
