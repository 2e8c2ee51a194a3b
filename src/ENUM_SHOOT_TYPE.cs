/// <summary>
/// Values for the first argument of GartetiaPlayerWeapon.Shoot (_type_0Local_1Client_2ServerBot):
/// 0 local, 1 client, 2 server bot. FORCE_FROM_SERVER is a shot the server relays to the other
/// clients, so it is 1; every RPC in NetPlayer_Attack that relays a shot passes it.
/// </summary>
public class ENUM_SHOOT_TYPE
{
    public const int FORCE_FROM_SERVER = 1;
}
