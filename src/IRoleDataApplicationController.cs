/// <summary>
/// Registry of RoleData with add and remove, update notification and registered listeners.
/// getFirstRole looks a role up by uid, with zoneId defaulting to 0. Merge names are mapped to
/// server char ids, and char ids to server names.
/// </summary>
public interface IRoleDataApplicationController : IApplicationController
{
    void addRoleDataApplicationControllerEventListener(IRoleDataApplicationControllerEventListener listener);

    void removeRoleDataApplicationControllerEventListener(IRoleDataApplicationControllerEventListener listener);
    void addRoleData(RoleData roleData);
    void removeRoleData(RoleData roleData);
    void notifyRoleDataUpdate(RoleData roleData);


    RoleData getFirstRole(int uid, int zoneId = 0);


    void addRoleServerMergeNameWithCharID(string mergeName, string serverName, int charid);

    int getServerCharIDBy(string mergeName);
    string getServerNameBy(int charid);
}
