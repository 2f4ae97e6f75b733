/*
 * Request and reply shapes exchanged as JSON with a payment service: registering and deleting
 * billing keys, charging them, cancelling payments, and SMS and direct card payments. Most types
 * derive from JsonTypeItem, whose ToString renders the object itself as JSON, so any instance can
 * be logged or posted as text. Json.NET binds public fields by their exact names, so each field
 * name, including its casing, is the key on the wire, and renaming a field changes the message.
 * Reply types add IsSuccess, and two add IsARS, to read their result fields.
 */
using Newtonsoft.Json;

namespace VelteRel.Prinevik.Common.AutoPay
{
    /// <summary>
    /// Base for the payload types; its only behaviour is JSON rendering of the derived object's
    /// public fields.
    /// </summary>
    public class JsonTypeItem
    {
        /// <summary>
        /// Defaults to dropping null fields and indenting, which suits logs; call the two-argument
        /// overload when compact output or explicit nulls are needed.
        /// </summary>
        public override string ToString()
        {
            return this.ToString(true, true);
        }

        /// <summary>
        /// Serializes the runtime object, so a derived instance emits all of its own fields.
        /// Example: a DelAutoCardBillItem with only mid set, rendered with ignoreNull true and
        /// indented false, gives a one-line object holding just "mid"; with ignoreNull false,
        /// userId and billKey also appear as null.
        /// </summary>
        public string ToString(bool ignoreNull, bool indented)
        {
            Formatting formatting = (indented) ? Formatting.Indented : Formatting.None;
            JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings();
            // Without this setting Json.NET writes every unset field as an explicit null.
            if (ignoreNull)
            {
                jsonSerializerSettings.NullValueHandling = NullValueHandling.Ignore;
            }
            return JsonConvert.SerializeObject(this, formatting, jsonSerializerSettings);
        }
    }

    /// <summary>
    /// Plain holder for connection settings; it does not derive from JsonTypeItem, so its ToString
    /// is the default type name, not JSON.
    /// </summary>
    public class DbInfo
    {
        public string db_server;
        public string db_name;
        public string db_user;
        public string db_pass;
    }

    #region 자동결제 : 계약서 등록 관련
    /// <summary>
    /// Registration request; every member is a string, so numeric or date values must be formatted
    /// by the caller before they are set.
    /// </summary>
    public class RegAutoCardBillItem : JsonTypeItem
    {
        #region VelteRel 결제인 경우 필수
        public string type;
        public string solution;
        public string cdkey;
        public string pay_idx;
        public string sale_moid;

        public string mid;

        public string arsUseYn;
        public string billKey;
        #endregion
        
        #region ARS 인증시 필수
        public string arsConnType;
        #endregion        
        public string buyerHp;
        public string buyerName;
        
        public string moid;
        
        public string payExpDate;

        public string userId;
        
        public string buyerEmail;

        public string cardNum;
        public string cardExpire;
        public string cardPwd;
        public string cardQuota;
        public string idNum;
        public string regCard;
    }

    public class RegAutoCardBillResult : JsonTypeItem
    {
        public string arsNo;
        public string arsOrderKey;
        public string arsTid;
        public string moid;
        public string payExpDate;
        public string userId;
        public string billKey;
        public string cardCode;
        public string resultCode;
        public string resultMsg;

        /// <summary>
        /// Success means an exact match on "0000": null, "0001" or "0000 " with a trailing space
        /// all give false.
        /// </summary>
        public bool IsSuccess()
        {
            return (resultCode != null && resultCode == "0000");
        }

        /// <summary>
        /// True only when both arsNo and arsOrderKey are non-empty; a reply carrying just one of
        /// them counts as not ARS.
        /// </summary>
        public bool IsARS()
        {
            return (!string.IsNullOrEmpty(arsNo) && !string.IsNullOrEmpty(arsOrderKey));
        }
    }
    #endregion

    #region 자동결제 : 계약서 삭제 관련
    /// <summary>
    /// Deletion request identifying the billing key by mid, userId and billKey.
    /// </summary>
    public class DelAutoCardBillItem : JsonTypeItem
    {
        public string mid;
        public string userId;
        public string billKey;
    }

    public class DelAutoCardBillResult : JsonTypeItem
    {
        public string userId;
        public string resultCode;
        public string resultMsg;

        /// <summary>
        /// Same exact "0000" test as the other reply types.
        /// </summary>
        public bool IsSuccess()
        {
            return (resultCode != null && resultCode == "0000");
        }
    }
    #endregion

    #region 자동결제 : 빌키승인요청 API 관련
    /// <summary>
    /// Charge request against a previously registered billKey; amt is a string, so the caller
    /// formats the amount.
    /// </summary>
    public class PayAutoCardBillItem : JsonTypeItem
    {
        public string mid;
        public string moid;
        public string amt;

        public string billKey;

        #region ARS 인증시 필수
        public string arsConnType;
        #endregion
        public string buyerHp;
        public string buyerName;
        public string goodsName;

       
        public string payExpDate;
        
        public string userId;

        public string buyerEmail;
        public string cardQuota;
    }

    public class PayAutoCardBillResult : JsonTypeItem
    {
        public string tid;
        public string moid;
        public string arsTid;
        public string arsNo;
        public string arsOrderKey;
        public string payExpDate;
        public string billKey;
        public string userId;

        public string acquCardCode;
        public string acquCardName;

        public string amt;

        public string appCardCode;
        public string appCardName;

        public string authCode;

        public string authDate;

        public string buyerEmail;

        public string buyerName;
        public string buyerTel;

        public string cardNum;

        public string cardQuota;

        public string goodsName;
        public string resultCode;
        public string resultMsg;

        public bool IsSuccess()
        {
            return (resultCode != null && resultCode == "0000");
        }

        /// <summary>
        /// Same rule as RegAutoCardBillResult.IsARS: both arsNo and arsOrderKey must be non-empty.
        /// </summary>
        public bool IsARS()
        {
            return (!string.IsNullOrEmpty(arsNo) && !string.IsNullOrEmpty(arsOrderKey));
        }
    }
    #endregion

    #region 취소 API 관련
    /// <summary>
    /// Cancellation request keyed by the transaction id tid; cancelAmt is text like the other
    /// amounts.
    /// </summary>
    public class CancelPayItem : JsonTypeItem
    {
        public string mid;
        public string tid;
        public string svcCd;
        public string cancelAmt;
        public string cancelMsg;
        public string cancelPwd;
    }

    public class CancelPayResult : JsonTypeItem
    {
        public string pgTid;

        public string resultCode;
        
        public string resultMsg;

        public string pgApprovalAmt;
        public string pgAppDate;
        public string pgAppTime;
        public string stateCd;

        public bool IsSuccess()
        {
            // Unlike the other replies, success here is any of three codes, "2001", "2211" or
            // "2013", and "0000" counts as failure; any other value or null gives false.
            return (resultCode != null && (resultCode == "2001" || resultCode == "2211" || resultCode == "2013"));
        }
    }
    #endregion

    #region 자동이체 : 계약서 등록 관련
    /// <summary>
    /// Request body for the auto-transfer interface; all fields are optional strings and null ones
    /// drop out when rendered with ignoreNull.
    /// </summary>
    public class AutoInterfaceItem : JsonTypeItem
    {
        public string requestType;

        public string mid;

        public string payMethod;

        public string moid;

        public string userId;

        public string buyerName;

        public string buyerHp;

        public string buyerEmail;

        public string billKey;

        public string encoding;

        public string returnUrl;

        public string goodsName;

        public string amt;
    }

    #endregion

    #region 카드 결제 인터페이스 관련
    /// <summary>
    /// Its fields are PascalCase except svcPrdtCd, and the JSON keys keep exactly that casing,
    /// which differs from the camelCase keys of the other request types.
    /// </summary>
    public class CardInterfaceItem : JsonTypeItem
    {
        public string RequestType;
        public string Mid;
        public string LicenseKey;
        public string Moid;
        public string ServiceMode;
        public string PayMethod;
        public string PgMID;
        public string Amt;
        public string DutyFreeAmt;
        public string GoodsName;
        public string BuyerName;
        public string BuyerHp;
        public string BuyerEmail;
        public string PayExpDate;
        public string UserId;
        public string svcPrdtCd;
        public string Encoding;
        public string ReturnUrl;
    }
    #endregion

    #region SMS 결제 API 관련
    public class SMSPayAPIItem : JsonTypeItem
    {
        public string mid;
        public string moid;
        public string goodsName;
        public string amt;
        public string dutyFreeAmt;
        public string buyerName;
        public string buyerTel;
        public string buyerEmail;
        public string payExpDate;
        public string userId;
        public string svcPrdtCd;
        public string solution;
        public string cdkey;

        /// <summary>
        /// The constructor runs before any object initializer, so new SMSPayAPIItem { svcPrdtCd =
        /// "01" } still ends with "01".
        /// </summary>
        public SMSPayAPIItem()
        {
            svcPrdtCd = "04"; //SMS
        }
    }

    public class SMSPayAPIResult : JsonTypeItem
    {
        public string mid;
        public string moid;
        public string goodsName;
        public string amt;
        public string dutyFreeAmt;
        public string buyerName;
        public string buyerTel;
        public string buyerEmail;
        public string payExpDate;
        public string userId;
        public string orderUrl;
        public string resultCode;
        public string resultMsg;

        public bool IsSuccess()
        {
            return (resultCode != null && resultCode == "0000");
        }
    }
    #endregion

    public class PayAPIItem : JsonTypeItem
    {
        public string mid;
        public string moid;
        public string goodsCnt;
        public string goodsName;
        public string amt;
        public string dutyFreeAmt;
        public string buyerName;
        public string buyerTel;
        public string buyerEmail;
        public string userId;
        public string mallUserId;

        public string cardNum;
        public string cardExpire;
        public string cardQuota;
        public string buyerAuthNum;
        public string cardPwd;
        /// <summary>
        /// The field initializer runs first and the constructor then assigns the same "01"; an
        /// object initializer value set by the caller replaces both.
        /// </summary>
        public string svcPrdtCd = "01";

        public PayAPIItem()
        {
            svcPrdtCd = "01";
        }
    }

    public class PayAPIResult : JsonTypeItem
    {
        public string mid;
        public string moid;
        public string amt;
        public string appCardCode;
        public string appCardName;
        public string authDate;
        public string buyerAuthNum;
        public string buyerEmail;
        public string buyerName;
        public string buyerTel;
        public string cardNum;
        public string cardQuota;
        public string dutyFreeAmt;
        /// <summary>
        /// errorCD and errorMSG are kept apart from resultCode and resultMsg; IsSuccess reads only
        /// resultCode.
        /// </summary>
        public string errorCD;
        public string errorMSG;
        public string goodsCnt;
        public string goodsName;
        public string mallUserId;
        public string tid;
        public string userId;
        public string authCode;
        public string resultCode;
        public string resultMsg;

        /// <summary>
        /// Exact "0000" match, as in the other replies.
        /// </summary>
        public bool IsSuccess()
        {
            return (resultCode != null && resultCode == "0000");
        }
    }
}
