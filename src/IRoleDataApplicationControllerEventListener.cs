/// <summary>
/// Listener that receives an updated RoleData.
/// </summary>
public interface IRoleDataApplicationControllerEventListener
{
    void onUpdateRoleData(RoleData roleData);
}
