/*
 * Contract for a card reader plug-in: open, close or reset the device, and write or read one
 * card's number, expiry date, guest name and score, each reporting success as a bool.
 */
namespace PMS.Client.MemberCard.Model
{
    /// <summary>
    /// 会员卡阅读器接口,由MemberCard\&lt;型号&gt;\config.xml指定的DLL实现
    /// </summary>
    public interface IMemberCard
    {
        bool Open();

        bool Close();

        bool Reset();

        bool Write(string cardNo, string expireDate, string guestName, double score);

        bool Read(out string cardNo, out string expireDate, out string guestName, out double score);
    }
}
