/*
 * Contract that exposes a settable connection string.
 */
namespace OrganizeIt
{
    public interface iConnStr
    {
        string strConn { get; set; }
    }    
    
}
