/*
 * Contract with a single readable and writable IsAuthority flag.
 */
namespace LanveNo.AOP
{
    public interface IAuthorizationProvider
    {
        bool IsAuthority { get; set; }
    }
}
