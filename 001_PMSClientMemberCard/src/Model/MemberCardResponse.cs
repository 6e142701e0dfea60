/*
 * Holds one reply from the member card interface: request ID, result code and message, and the
 * card's number, expiry date, guest name and score. ToString turns these fields into a single-line
 * XML document rooted at MemberCardResponse. The properties only get and set their fields and do
 * no checking.
 */
using System;
using System.Xml.Linq;

namespace PMS.Client.MemberCard.Model
{
    /// <summary>
    /// 会员卡接口响应
    /// </summary>
    public class MemberCardResponse
    {
        public string RequestID
        {
            get
            {
                return requestID;
            }
            set
            {
                this.requestID = value;
            }
        }

        public string ResultCode
        {
            get
            {
                return resultCode;
            }
            set
            {
                this.resultCode = value;
            }
        }

        public string ResultMessage
        {
            get
            {
                return resultMessage;
            }
            set
            {
                this.resultMessage = value;
            }
        }

        public string CardNo
        {
            get
            {
                return cardNo;
            }
            set
            {
                this.cardNo = value;
            }
        }

        public string ExpireDate
        {
            get
            {
                return expireDate;
            }
            set
            {
                this.expireDate = value;
            }
        }

        public string GuestName
        {
            get
            {
                return guestName;
            }
            set
            {
                this.guestName = value;
            }
        }

        public double Score
        {
            get
            {
                return score;
            }
            set
            {
                this.score = value;
            }
        }

        /// <summary>
        /// 响应的XML文档
        /// </summary>
        public override string ToString()
        {
            // Child elements always appear in this order. A null string field is ignored as
            // content, so it becomes an empty element such as <CardNo />. Score is written through
            // XmlConvert, so 12.5 becomes <Score>12.5</Score> whatever the current culture.
            XElement root = new XElement("MemberCardResponse",
                new XElement("RequestID", this.requestID),
                new XElement("ResultCode", this.resultCode),
                new XElement("ResultMessage", this.resultMessage),
                new XElement("CardNo", this.cardNo),
                new XElement("ExpireDate", this.expireDate),
                new XElement("GuestName", this.guestName),
                new XElement("Score", this.score));
            // DisableFormatting leaves out indentation and line breaks. XElement.ToString writes
            // no XML declaration.
            return root.ToString(SaveOptions.DisableFormatting);
        }

        private String requestID;
        private String resultCode;
        private String resultMessage;
        private String cardNo;
        private String expireDate;
        private String guestName;
        /// <summary>
        /// Score defaults to 0, so a response that never set it still writes
        /// &lt;Score&gt;0&lt;/Score&gt;.
        /// </summary>
        private double score;
    }
}
