/*
 * Implements IRFID by calling card functions exported from SnMakeCard.dll through P/Invoke. Each
 * public method makes one native call and passes its integer status to SetResultMessage, which
 * turns it into a bool and, on failure, a text in LastResultMessage. Read methods return null and
 * write methods return false when the status is not 1. Setup is the only place that sets Ready,
 * and only Setup catches exceptions; the other methods let native call failures propagate to the
 * caller.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace com.cyrito.SmartERPDesktop.Tools.RFID
{
    /// <summary>
    /// XinHai system
    /// 上海芯海信息技术有限公司
    /// </summary>
    public class XinHai:IRFID
    {
        /// <summary>
        /// Setup treats a return of 1 as success, like every other call in this class.
        /// </summary>
        [DllImport("SnMakeCard.dll")]
        private static extern int TP_Configration();

        [DllImport("SnMakeCard.dll")]
        private static extern int TP_ReadRoomNo(ref int no);

        [DllImport("SnMakeCard.dll")]
        private static extern int TP_ReadCardSnr(StringBuilder id);

        /// <summary>
        /// The StringBuilder arguments are buffers the native function fills; their capacity is set
        /// by the caller.
        /// </summary>
        [DllImport("SnMakeCard.dll")]
        private static extern int TP_GetGuestCardInfo_Ex(StringBuilder id, ref int no, StringBuilder startDate, StringBuilder endDate);

        /// <summary>
        /// 制卡
        /// </summary>
        /// <param name="allowHours">有效时间0-24,0：为当日，其它为具体有效小时数</param>
        /// <param name="id"></param>
        /// <param name="no"></param>
        /// <returns></returns>
        [DllImport("SnMakeCard.dll")]
        private static extern int TP_MakeGuestCard_Ex(int allowHours, StringBuilder id, ref int no);

        [DllImport("SnMakeCard.dll")]
        private static extern int TP_CancelGuestCard(StringBuilder id, ref int no);

        public string LastResultMessage { get; set; }

        public bool Ready { get; set; }

        /// <summary>
        /// Set result message
        /// </summary>
        /// <param name="result"></param>
        /// <returns>True when result is ok</returns>
        private bool SetResultMessage(int result)
        {
            // Only 1 counts as success. On success LastResultMessage is left as it was, so it can
            // still hold an earlier failure's text.
            if (result == 1)
            {
                return true;
            }
            else
            {
                // Maps known negative codes to fixed messages. For example, -2 stores the
                // no-card-reader message and the method returns false.
                switch (result)
                {
                    case -1:
                        LastResultMessage = "对不起，没有检测到卡！(IDS_STRING_ERROR_NOCARD)";
                        break;
                    case -2:
                        LastResultMessage = "对不起，没有检测到发卡机！(IDS_STRING_ERROR_NOREADE)";
                        break;
                    case -3:
                        LastResultMessage = "对不起，此卡为无效卡！(IDS_STRING_ERROR_INVALIDCARD)";
                        break;
                    case -4:
                        LastResultMessage = "对不起，卡类型不符！(IDS_STRING_ERROR_CARDTYPE)";
                        break;
                    case -5:
                        LastResultMessage = "对不起，读写卡错误！(IDS_STRING_ERROR_READCARD)";
                        break;
                    case -8:
                        LastResultMessage = "对不起，输入参数错误！(IDS_STRING_ERROR_INPUT)";
                        break;
                    case -29:
                        LastResultMessage = "对不起，发卡机未注册，或注册剩余日期不多！(IDS_STRING_ERROR_REG)";
                        break;
                    // Any unlisted code, such as 0 or -6, gets the generic unknown-error message.
                    default:
                        LastResultMessage = "未知错误！(IDS_STRING_OTHER_ERR)";
                        break;
                }
                return false;
            }
        }

        /// <summary>
        /// Setup API
        /// </summary>
        public bool Setup()
        {
            try
            {
                int result = TP_Configration();
                Ready = SetResultMessage(result);
            }
            catch (Exception ex)
            {
                // Catches failures such as the DLL not being found, storing the exception text
                // instead of a status message.
                LastResultMessage = ex.Message;
                Ready = false;
            }

            return Ready;
        }

        /// <summary>
        /// 读取卡上的房号
        /// </summary>
        /// <returns>Room number</returns>
        public int? ReadCardNo()
        {
            int no = 0;
            // The library writes the room number into no through the ref argument.
            int result = TP_ReadRoomNo(ref no);

            if (SetResultMessage(result))
            {
                return no;
            }
            else
            {
                // On any failure code the room number is discarded and LastResultMessage explains
                // why.
                return null;
            }
        }

        /// <summary>
        /// 读取卡上的系统编号
        /// </summary>
        public string ReadSystemNo()
        {
            // Created with default capacity, which the native side writes the card serial into.
            StringBuilder sb = new StringBuilder();
            int result = TP_ReadCardSnr(sb);
            if (SetResultMessage(result))
            {
                return sb.ToString();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 读取卡上的自身数据
        /// </summary>
        public string ReadData()
        {
            StringBuilder sb = new StringBuilder();
            int no = 0;
            // The two date buffers get a 64-character capacity for the native call to fill.
            StringBuilder sbStartDate = new StringBuilder(64);
            StringBuilder sbEndDate = new StringBuilder(64);

            int result = TP_GetGuestCardInfo_Ex(sb, ref no, sbStartDate, sbEndDate);
            if (SetResultMessage(result))
            {
                // Packs the four outputs into a JSON object with keys id, no, start_date and
                // end_date, e.g. {"id":"...","no":101,"start_date":"...","end_date":"..."}.
                Dictionary<string, object> data = new Dictionary<string, object>();
                data.Add("id", sb.ToString());
                data.Add("no", no);
                data.Add("start_date", sbStartDate.ToString());
                data.Add("end_date", sbEndDate.ToString());
                return JsonConvert.SerializeObject(data);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 制住客卡
        /// </summary>
        /// <param name="hours">有效时间，小时，合法时间为0-24小时。其中0不为0:0-24，时间为当日</param>
        /// <returns></returns>
        public bool MakeCard(int hours = 0)
        {
            // Passes a room number of 0, and whatever the library writes back into it is
            // discarded.
            int no = 0;
            return MakeCard(ref no, hours);
        }

        /// <summary>
        /// 制住客卡
        /// </summary>
        /// <param name="no">房号</param>
        /// <param name="hours">有效时间，小时，合法时间为0-24小时。其中0不为0:0-24，时间为当日</param>
        /// <returns></returns>
        public bool MakeCard(ref int no, int hours = 0)
        {
            // The card id written into sb is not returned; callers only get the status and the ref
            // room number.
            StringBuilder sb = new StringBuilder();
            // hours is passed as allowHours; per the import's note, 0 means valid for the current
            // day.
            int result = TP_MakeGuestCard_Ex(hours, sb, ref no);
            return SetResultMessage(result);
        }

        /// <summary>
        /// 取消住客卡
        /// </summary>
        /// <returns></returns>
        public bool CancelCard()
        {
            // Same pattern as MakeCard: room number 0 is sent and any value written back is
            // dropped.
            int no = 0;
            return CancelCard(ref no);
        }

        /// <summary>
        /// 取消住客卡
        /// </summary>
        /// <param name="no"></param>
        /// <returns></returns>
        public bool CancelCard(ref int no)
        {
            StringBuilder sb = new StringBuilder();
            // As with MakeCard, the id buffer is discarded and only the status reaches the caller.
            int result = TP_CancelGuestCard(sb, ref no);
            return SetResultMessage(result);
        }
    }
}
