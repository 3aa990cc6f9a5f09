/*
 * Mail payload with public fields Subject, EmailUrl, Content and TopicID, and no properties.
 */
namespace LanveNo.Model
{
    public class Email
    {
        public string Subject;

        public string EmailUrl;

        public string Content;

        public int TopicID;
    }
}
