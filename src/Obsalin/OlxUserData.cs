/*
 * The seller as a listing's page gives it in its script#user JSON.
 */
namespace Obsalin
{
    public class OlxUserData
    {
        public string name { get; set; }
        public string phone { get; set; }
    }
}
