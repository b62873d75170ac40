/*
 * A listing found on a listing page, whose own page is still to be read.
 */
namespace Obsalin
{
    public class LeadTarget
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
    }
}
