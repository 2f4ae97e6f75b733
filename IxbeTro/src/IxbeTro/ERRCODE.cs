/*
 * Defines one internal set of integer result codes, with zero for success and failures grouped
 * into hex blocks: 0x7000 for data function codes, 0x4200 for interface manager codes and 0x8000
 * for API codes. Several failures appear in both the 0x42xx and 0x80xx blocks under matching names
 * with different numbers, so code that compares or translates results must use the block the code
 * actually came from. No value is repeated, so each listed number maps to exactly one name.
 */
namespace IxbeTro
{
    /// <summary>
    /// There is no Flags attribute and the values run in sequence, so codes are compared whole and
    /// are not tested bit by bit. Casting an unlisted integer to this type still compiles, and its
    /// ToString then gives the bare number.
    /// </summary>
    enum ERRCODE
    {
        /// <summary>
        /// Because SUCCESS is the zero value, it is also default(ERRCODE), so a field or array
        /// element of this type that is never assigned reads as success.
        /// </summary>
        SUCCESS                         = 0x0000,
      
      /*Data Function error code  DBF_FC_XXX */
        DBF_FC_INTERNAL                 = 0x7000,     /* Data Function internal error*/
        /// <summary>
        /// The block starts at 0x7000 and then skips to 0x7010, leaving 0x7001 through 0x700F
        /// unnamed.
        /// </summary>
        DBF_FC_APPKEY_NOT_FOUND         = 0x7010,     /* Data Function AppKey  NOT FOUND*/
        DBF_FC_APPKEY_EXPIRE            = 0x7011,     /* Data Function AppKey    */
        DBF_FC_INVALID_CONDITION        = 0x7012,     /* Data Function     */
        DBF_FC_NOT_FOUND_DATA           = 0x7013,     /* Data Function     */

      /*Interface Manager message error code CLIF_FC_IMS_XXX */   
        CLIF_FC_IMS_INVALID_MSG         = 0x4200,     /* Client Interface   */ 
        CLIF_FC_IMS_USER_STOP           = 0x4201,
        CLIF_FC_IMS_ALREADY_EXIST       = 0x4202,     /* Client        */ 
        /// <summary>
        /// The caller codes run from 0x4203 through 0x420B, which is nine values (0x420B minus
        /// 0x4203 is 8, plus one).
        /// </summary>
        CLIF_FC_IMS_CALLER_UNALLOC      = 0x4203,     /* Genesys          */ 
        CLIF_FC_IMS_CALLER_BUSY         = 0x4204,     /* Genesys     busy      */
        CLIF_FC_IMS_CALLER_NOANS        = 0x4205,
        CLIF_FC_IMS_CALLER_DISCONNECT   = 0x4206,     /* Genesys    */
        CLIF_FC_IMS_CALLER_NOTREACHABLE = 0x4207,
        CLIF_FC_IMS_CALLER_NOTAVAILABLE = 0x4208,
        CLIF_FC_IMS_CALLER_SVCRELEASE   = 0x4209,     /* Genesys       */
        CLIF_FC_IMS_CALLER_SVCCANCEL    = 0x420A,     /* Genesys       */
        CLIF_FC_IMS_CALLER_ABANDON      = 0x420B,     /* Genesys abandon     */ 

        /// <summary>
        /// The callee codes from 0x420C to 0x4213 follow the caller list above in the same order,
        /// from UNALLOC through SVCCANCEL. They have no ABANDON entry, so this run has eight values
        /// instead of nine.
        /// </summary>
        CLIF_FC_IMS_CALLEE_UNALLOC      = 0x420C,     /* Caller         */ 
        CLIF_FC_IMS_CALLEE_BUSY         = 0x420D,     /* Caller    busy      */
        CLIF_FC_IMS_CALLEE_NOANS        = 0x420E,
        CLIF_FC_IMS_CALLEE_DISCONNECT   = 0x420F,     /* Caller    */
        CLIF_FC_IMS_CALLEE_NOTREACHABLE = 0x4210,
        CLIF_FC_IMS_CALLEE_NOTAVAILABLE = 0x4211,
        CLIF_FC_IMS_CALLEE_SVCRELEASE   = 0x4212,     /* Caller       */
        CLIF_FC_IMS_CALLEE_SVCCANCEL    = 0x4213,     /* Caller       */
        CLIF_FC_IMS_CALL_FAULT          = 0x4214,

        CLIF_FC_IMS_INVALID_USERID      = 0x4215,     /* Interface Manager    */
        CLIF_FC_IMS_INVALID_PASSWD      = 0x4216,     /* Interface Manager       */
        CLIF_FC_IMS_INVALID_AUTH_NO     = 0x4217,     /* Interface Manager        */
        CLIF_FC_IMS_RSRC_BUSY           = 0x4218,     /* Interface Manager       busy      */
        CLIF_FC_IMS_ASIFP_SESS_END      = 0x4219,     /* Interface(ASIFP)    */
        CLIF_FC_IMS_SYS_FAULT           = 0x421A,     /*Interface Manager system fault */

        /// <summary>
        /// CLIF_FC_IMS_INVALID_APPKEY at 0x421B shares its low byte with API_FC_INVALID_APPKEY at
        /// 0x801B. Other same-suffix pairs, such as INVALID_DN at 0x421D and 0x8018, do not, so the
        /// low byte alone cannot map codes between the two blocks.
        /// </summary>
        CLIF_FC_IMS_INVALID_APPKEY      = 0x421B,     /* AppKey    */ 
        CLIF_FC_IMS_INVALID_SPID        = 0x421C,     /* SPID    */
        CLIF_FC_IMS_INVALID_DN          = 0x421D,     /* phone number (DN)    */
        CLIF_FC_IMS_NOT_ALLOWED_SERVICE = 0x421E,
        CLIF_FC_IMS_USER_DISCONNECTED   = 0x421F,     /*    user     */ 
        CLIF_FC_MAX_REG_USER_EXCEED     = 0x4220,     /*      Config value  */ 
        CLIF_FC_MAX_REF_DN_EXCEED       = 0x4221,     /*      Config value  */ 
        /// <summary>
        /// These two password codes close the 0x42xx block. They reappear in the same order as
        /// API_FC_INVALID_PASSWD_EXPIRED at 0x802B and API_FC_INVALID_PASSWD_REUSE_TERM at 0x802C.
        /// </summary>
        CLIF_FC_IMS_INVALID_PASSWD_EXPIRED      = 0x4222,  /* password  */
        CLIF_FC_IMS_INVALID_PASSWD_REUSE_TERM   = 0x4223,  /* password        */
                    
      /* API   Fail Reason */        
        API_FC_ETC_FAIL                 = 0x8000,  /* API ETC Fail */  
        /// <summary>
        /// Within the 0x80xx block, every value from 0x8000 up to 0x802C has a name, with no gaps.
        /// </summary>
        API_FC_INIT_FAIL                = 0x8001,  /* API Interface   */
        API_FC_HB_TIMEOUT               = 0x8002,  /* Heartbit TIMEOUT */
        
        // API_CTI  ID ,PWD,AUTH_NO
        API_FC_INVALID_MSG              = 0x8003,
        API_FC_IN_SERVICE               = 0x8004,
        API_FC_NOT_IN_SERVICE           = 0x8005,
        API_FC_INVALID_SERVICE_STS      = 0x8006,
        API_FC_ALREADY_LOGIN            = 0x8007,
        API_FC_USER_ALREADY_ADDED       = 0x8008,
        API_FC_USER_NOT_ADDED           = 0x8009,
        API_FC_MAX_USER_EXCEEDED        = 0x800A,
        API_FC_USER_NOT_LOGIN           = 0x800B,
        API_FC_PARTIAL_FAIL             = 0x800C,
        API_FC_NOT_READY                = 0x800D,
        API_FC_INVALID_CALL_STATUS      = 0x800E,
        API_FC_FAIL                     = 0x800F,
        
        // API  Socket
        API_FC_DISP_CONNECT_FAIL        = 0x8010,
        API_FC_HOST_CONNECT_FAIL        = 0x8011,
        API_FC_MAX_CONN_EXCEEDED        = 0x8012,
        API_FC_ALREADY_INIT             = 0x8013,
        API_FC_HOST_NOT_CONNECTED       = 0x8014,
        API_FC_SEND_FAIL                = 0x8015,
        API_FC_INVALID_RECV_DATA        = 0x8016,
        
        // API_CTI ProtocolFC 
        API_FC_INVALID_ID               = 0x8017,
        API_FC_INVALID_DN               = 0x8018,
        API_FC_INVALID_PASSWD           = 0x8019,
        API_FC_INVALID_COMMAND_TYPE     = 0x801A,
        API_FC_INVALID_APPKEY           = 0x801B,
        API_FC_INVALID_AUTHNO           = 0x801C,
        
        // API  callback event status
        API_FC_BUSY                     = 0x801D,
        /// <summary>
        /// BUSY, NO_ANSWER, NOT_REACHABLE, ABANDON and UNALLOC share suffixes with the CALLER and
        /// CALLEE codes. Here there is a single code for each, while the 0x42xx block has separate
        /// caller and callee codes.
        /// </summary>
        API_FC_NO_ANSWER                = 0x801E,
        API_FC_NOT_REACHABLE            = 0x801F,
        API_FC_ABANDON                  = 0x8020,
        
        API_FC_NOT_RECORDING            = 0x8021,
        API_FC_ALREADY_RECORDING        = 0x8022,
        API_FC_RECORDING_STOPED         = 0x8023,
        API_FC_NOT_AVAILABLE_RECORDING  = 0x8024,
        API_FC_NOT_AVAILABLE_SERVICE    = 0x8025,
        API_FC_UNALLOC                  = 0x8026,
        API_FC_RECORD_FAIL              = 0x8027,
        API_FC_RECORD_TIME_EXPIRED      = 0x8028,
        
        // API  Return Message 
        API_FC_INVALID_PASSWD_LENGTH    = 0x8029,
        API_FC_INVALID_PASSWD_CHARACTOR = 0x802A,
        API_FC_INVALID_PASSWD_EXPIRED      = 0x802B,    /* password  */
        API_FC_INVALID_PASSWD_REUSE_TERM   = 0x802C,    /* password        */
        
        /// <summary>
        /// 0x802D through 0x806F carry no name, and LOG_FAIL opens the final run of six codes,
        /// 0x8070 through 0x8075.
        /// </summary>
        API_FC_LOG_FAIL                 = 0x8070,    /* Data Base Access Fail */
                
        /// <summary>
        /// MAX_REG_USER_EXCEED and MAX_REF_DN_EXCEED repeat 0x4220 and 0x4221 from the interface
        /// block under new numbers and keep the same order.
        /// </summary>
        API_FC_MAX_REG_USER_EXCEED      = 0x8071,    /*      Config value  */ 
        API_FC_MAX_REF_DN_EXCEED        = 0x8072,    /*      Config value  */    
        API_FC_LIMIT_EXCEED             = 0x8073,
        API_FC_OVER_LENGTH              = 0x8074,
        API_FC_NOT_ALLOWED_SERVICE      = 0x8075,
    }
}
