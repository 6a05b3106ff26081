/*
 * Holds id and user_id, read from a login reply by LoginService.
 */
namespace BranoRia.calrivio.common
{
    internal class Token
    {

        public string id { get; set; }
        public string user_id { get; set; }


    }
}
