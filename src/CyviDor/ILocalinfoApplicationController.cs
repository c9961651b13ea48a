/*
 * Local client info: a run step int, saved user names, and a last login value updated through
 * updateLocalInfo. hasLocalInfo gives a bool for whether such info exists.
 */
using System.Collections.Generic;

namespace CyviDor
{
    public interface ILocalinfoApplicationController : IApplicationController
    {
        int getLocalRunStep();
        void setLocalRunStep(int nStep);

        List<LocalUserinfo> getLocalUserNames();
        int getLocalLastLogin();
        void updateLocalInfo(int curLogin);

        bool hasLocalInfo();
    }
}
