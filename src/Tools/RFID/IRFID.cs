using System.Linq;

namespace com.cyrito.SmartERPDesktop.Tools.RFID
{
    /// <summary>
    /// RFID interface
    /// </summary>
    public interface IRFID
    {
        /// <summary>
        /// Last result message
        /// </summary>
        string LastResultMessage { get; set; }

        /// <summary>
        /// Is ready to be used
        /// </summary>
        bool Ready { get; set; }

        /// <summary>
        /// Setup API
        /// </summary>
        bool Setup();

        /// <summary>
        /// 读取卡上的房号
        /// </summary>
        /// <returns>Room number</returns>
        int? ReadCardNo();

        /// <summary>
        /// 读取卡上的系统编号
        /// </summary>
        string ReadSystemNo();

        /// <summary>
        /// 读取卡上的自身数据
        /// Read data from card
        /// </summary>
        string ReadData();

        /// <summary>
        /// Issues a guest card valid for the given hours, 0 meaning the current day, and returns
        /// false with LastResultMessage set on failure.
        /// </summary>
        bool MakeCard(int hours = 0);

        bool MakeCard(ref int no, int hours = 0);

        /// <summary>
        /// Cancels the guest card on the encoder; the ref overload also exposes the room number
        /// written back.
        /// </summary>
        bool CancelCard();

        bool CancelCard(ref int no);
    }
}
