/*
 * Group name, link and category that AddGroup serializes as its post body.
 */
namespace SocialActiveGroups
{
    public class RootObject
    {
        public string Name { get; set; }
        public string Url { get; set; }
        public string Category { get; set; }

    }

}
