// Stand-in for the vendor's card-reader plug-in (a device driver that can't be had here).
// It keeps one card in memory: Write stores it, Read gives back what was last written.
using System;
using PMS.Client.MemberCard.Model;

namespace HCE
{
    public class MemberCard : IMemberCard
    {
        private bool isOpen;

        private bool isWritten;

        private string cardNo;

        private string expireDate;

        private string guestName;

        private double score;

        public bool Open()
        {
            this.isOpen = true;
            return true;
        }

        public bool Close()
        {
            this.isOpen = false;
            return true;
        }

        public bool Reset()
        {
            this.Close();
            return this.Open();
        }

        public bool Write(string cardNo, string expireDate, string guestName, double score)
        {
            if (!this.isOpen)
            {
                return false;
            }
            this.cardNo = cardNo;
            this.expireDate = expireDate;
            this.guestName = guestName;
            this.score = score;
            this.isWritten = true;
            return true;
        }

        public bool Read(out string cardNo, out string expireDate, out string guestName, out double score)
        {
            cardNo = this.cardNo;
            expireDate = this.expireDate;
            guestName = this.guestName;
            score = this.score;
            return this.isOpen && this.isWritten;
        }
    }
}
