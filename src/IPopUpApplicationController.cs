/*
 * Controller for pop-up menus and info panels. A menu reports clicks to an IPopupEventListener
 * with a PopbtnInfo, an optional ignoreSubtypelist can be passed, and hideAllPopUp closes every
 * kind at once.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IPopUpApplicationController : IApplicationController
{
    void hideAllPopUp();
    bool isPopWrapperObject(GameObject obj);

    void showPopupMenu(int type, IPopupEventListener listner, System.Object userobject, List<int> ignoreSubtypelist = null);
    void hidePopUpMenu();
    void setPopupCharInfo(RoleData roleData);
    void showPopInfo(int type, System.Object content);
    void hidePopInfo();
}

public interface IPopupEventListener
{
    void onClickPopUpMenu(PopbtnInfo info);
}
