/*
 * Holds the property-management module's fixed codes: a nested class of numeric constants and a
 * series of enums, most of them paired with a private lookup table that maps each member name to a
 * Chinese display label. Every table follows one pattern: a private Init method creates the
 * dictionary when it is null and fills it when it is empty, and two public overloads call that
 * Init before reading, one taking the enum value and one taking its number as text. Both overloads
 * turn the value into a key with Enum.GetName, so keys are member names, not numbers. The tables
 * are static and shared by all callers, and nothing in the class removes entries, so each table is
 * filled on first use and only read after that. SPDMType and BMLX have no table.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrireTo.Order.Manager.Manager_Base
{
    /// <summary>
    /// 物业定义
    /// </summary>
    public static class WYDefine
    {
        /// <summary>
        /// 常数组
        /// </summary>
        public class CONST_HSFS
        {
            /****常数值定义*/
            /// <summary>
            /// 租赁租金增值税税率 6%
            /// </summary>
            public const UInt64 CC_WYZL = 6;
            /// <summary>
            /// 物业管理
            /// </summary>
            public const UInt64 SYSID_WYGL = 104800;
            /// <summary>
            /// 商户扩展信息定义：区号码
            /// </summary>
            public const UInt64 SHYGXXWH_QDM = 800000;
            /// <summary>
            /// The settings below are numbered from this value by adding 1 and 2, then 101 to 104
            /// (1104800001 through 1104800104). No two constants in this class share a value.
            /// </summary>
            public const UInt64 BFCFG_WYGL = 1104800000;
            /// <summary>
            /// 销售单动态编码
            /// </summary>
            public const UInt64 BFCFG_WYGL_XSDD_DMCD = 1104800001;
            /// <summary>
            /// 合同默认期限
            /// </summary>
            public const UInt64 BFCFG_WYGL_HTMONTH = 1104800002;
            /// <summary>
            /// 供货单位编码方式
            /// </summary>
            public const UInt64 BFCFG_WYGL_GHDW_BMFS = 1104800101;
            /// <summary>
            /// 供货单位编码长度
            /// </summary>
            public const UInt64 BFCFG_WYGL_GHDW_LEN = 1104800102;
            /// <summary>
            /// 供货单位编码：上位段长度
            /// </summary>
            public const UInt64 BFCFG_WYGL_GHDW_PRVLEN = 1104800103;
            /// <summary>
            /// 供货单位编码：审核检测
            /// </summary>
            public const UInt64 BFCFG_WYGL_GHDW_NEEDCHECK = 1104800104;
        }
        /// <summary>
        /// SPDMType 商品代码类型定义
        /// </summary>
        public enum SPDMType
        {
            /// <summary>
            /// 其他代码
            /// </summary>
            SPDMTYPE_QTDM = 0,
            /// <summary>
            /// 商品编码
            /// </summary>
            SPDMTYPE_SPCODE = 1,
            /// <summary>
            /// 条码
            /// </summary>
            SPDMTYPE_BARCODE = 2,
            /// <summary>
            /// 包装代码
            /// </summary>
            SPDMTYPE_BZDM = 3,
            /// <summary>
            /// PLU码
            /// </summary>
            SPDMTYPE_PLUCODE = 4
        }

        /// <summary>
        /// 合同类型
        /// </summary>
        public enum HTLB
        {
            /// <summary>
            /// Values are not contiguous: 3, 5, then 13 through 18. Any new member also needs an
            /// entry in InitHTLBName, because both HTLBNAME overloads index the table by member
            /// name, and a name missing from it throws KeyNotFoundException.
            /// </summary>
            HTLB_LYHT = 3,
            HTLB_ZLHT = 5,
            HTLB_WYHT = 13,
            HTLB_LSCDHT = 14,
            HTLB_ADVERHT = 15,
            HTLB_LYYXXY = 16,
            HTLB_ZLYXXY = 17,
            HTLB_RELET = 18
        }
        /// <summary>
        /// Member-name-to-label table for HTLB. It stays null until the first HTLBNAME call, when
        /// InitHTLBName creates and fills it.
        /// </summary>
        private static Dictionary<string, string> _hTLBName = null;
        /// <summary>
        /// 合同类型方法
        /// </summary>
        private static void InitHTLBName()
        {
            // Creating and filling are separate checks, so a table that exists but is empty is
            // still filled. Once the table holds entries, the whole method does nothing, which is
            // why every public lookup can call it without cost beyond two checks.
            if (_hTLBName == null)
            {
                _hTLBName = new Dictionary<string, string>();
            }
            if (_hTLBName.Count <= 0)
            {
                // Keys come from Enum.GetName, the same call the HTLBNAME overloads use, so stored
                // keys and lookup keys match exactly. Dictionary.Add throws ArgumentException if
                // the same name is added twice.
                _hTLBName.Add(Enum.GetName(typeof(HTLB), HTLB.HTLB_LYHT), "联营合同");
                _hTLBName.Add(Enum.GetName(typeof(HTLB), HTLB.HTLB_ZLHT), "租赁合同");
                _hTLBName.Add(Enum.GetName(typeof(HTLB), HTLB.HTLB_WYHT), "物业合同");
                _hTLBName.Add(Enum.GetName(typeof(HTLB), HTLB.HTLB_LSCDHT), "场地合同");
                _hTLBName.Add(Enum.GetName(typeof(HTLB), HTLB.HTLB_ADVERHT), "广告合同");
                _hTLBName.Add(Enum.GetName(typeof(HTLB), HTLB.HTLB_LYYXXY), "联营意向协议书");
                _hTLBName.Add(Enum.GetName(typeof(HTLB), HTLB.HTLB_ZLYXXY), "租赁意向协议书");
                _hTLBName.Add(Enum.GetName(typeof(HTLB), HTLB.HTLB_RELET), "转租协议");

            }
        }
        /// <summary>
        /// 合同类型方法
        /// </summary>
        public static string HTLBNAME(HTLB htlb)
        {
            // InitHTLBName fills the table before the check below, so the lookup is reached and
            // its result replaces this initial empty string.
            string retn = "";
            InitHTLBName();
            if (_hTLBName != null && _hTLBName.Count > 0)
            {
                // Example: HTLB.HTLB_WYHT (13) gives the key "HTLB_WYHT" and returns "物业合同". A
                // value cast from an undefined number, such as (HTLB)4, gives a null key, and the
                // indexer throws ArgumentNullException.
                retn = _hTLBName[System.Enum.GetName(typeof(HTLB), htlb)];
            }
            return retn;
        }
        /// <summary>
        /// 合同类型方法
        /// </summary>
        public static string HTLBNAME(string id)
        {
            // Example: "16" parses to 16, Enum.GetName gives "HTLB_LYYXXY", and the result is
            // "联营意向协议书".
            InitHTLBName();
            // int.Parse throws on null, on non-numeric text and on values outside the Int32 range.
            // A number with no member gives a null key and throws.
            return _hTLBName[System.Enum.GetName(typeof(HTLB), int.Parse(id))];
        }
        /// <summary>
        /// 合同状态
        /// </summary>
        public enum STATUS
        {
            /// <summary>
            /// Five members numbered 0 to 4 without gaps, so STATUSNAME(string) resolves exactly
            /// the text ids "0" to "4". The labels match those of SBZT except at 3.
            /// </summary>
            STATUS_WSH = 0,
            STATUS_YSH = 1,
            STATUS_YSP = 2,
            STATUS_DQ = 3,
            STATUS_ZZ = 4
        }
        /// <summary>
        /// This table is keyed by STATUS member names.
        /// </summary>
        private static Dictionary<string, string> _STATUSName = null;
        /// <summary>
        /// 合同状态
        /// </summary>
        private static void InitSTATUSName()
        {
            // Same lazy create-then-fill steps as InitHTLBName. Both STATUSNAME overloads call it
            // first, so nothing else has to run before a lookup.
            if (_STATUSName == null)
            {
                _STATUSName = new Dictionary<string, string>();
            }
            if (_STATUSName.Count <= 0)
            {
                _STATUSName.Add(Enum.GetName(typeof(STATUS), STATUS.STATUS_WSH), "登记");
                _STATUSName.Add(Enum.GetName(typeof(STATUS), STATUS.STATUS_YSH), "计划");
                _STATUSName.Add(Enum.GetName(typeof(STATUS), STATUS.STATUS_YSP), "洽谈");
                _STATUSName.Add(Enum.GetName(typeof(STATUS), STATUS.STATUS_DQ), "合作");
                _STATUSName.Add(Enum.GetName(typeof(STATUS), STATUS.STATUS_ZZ), "终止");
            }
        }
        /// <summary>
        /// 合同状态
        /// </summary>
        public static string STATUSNAME(STATUS status)
        {
            string retn = "";
            InitSTATUSName();
            if (_STATUSName != null && _STATUSName.Count > 0)
            {
                // Example: STATUS.STATUS_DQ (3) gives the key "STATUS_DQ" and returns "合作".
                retn = _STATUSName[System.Enum.GetName(typeof(STATUS), status)];
            }
            return retn;
        }
        /// <summary>
        /// 合同状态
        /// </summary>
        public static string STATUSNAME(string id)
        {
            InitSTATUSName();
            // int.Parse accepts surrounding white space and a leading sign, so " 2 " and "+2" both
            // resolve to STATUS_YSP. "5" or "-1" names no member, and the null key then throws
            // ArgumentNullException.
            return _STATUSName[System.Enum.GetName(typeof(STATUS), int.Parse(id))];
        }

        /// <summary>
        /// 合同状态
        /// </summary>
        public enum HTZT
        {
            /// <summary>
            /// Nine members numbered 0 to 8 without gaps. HTZTNAME(string) resolves "0" through "8"
            /// and throws for any other number.
            /// </summary>
            HTZT_DJ = 0,
            HTZT_SP = 1,
            HTZT_SH = 2,
            HTZT_QD = 3,
            HTZT_DQ = 4,
            HTZT_ZZ = 5,
            HTZT_QS = 6,
            HTZT_FZ = 7,
            HTZT_FZSP = 8
        }
        /// <summary>
        /// HTZT's table. Like the others, it is static, so one filled copy serves every caller.
        /// </summary>
        private static Dictionary<string, string> _hTZTName = null;
        /// <summary>
        /// 合同状态
        /// </summary>
        private static void InitHTZTName()
        {
            if (_hTZTName == null)
            {
                _hTZTName = new Dictionary<string, string>();
            }
            if (_hTZTName.Count <= 0)
            {
                // One entry per member, added in value order. Order has no effect on lookups,
                // since the dictionary is keyed by name.
                _hTZTName.Add(Enum.GetName(typeof(HTZT), HTZT.HTZT_DJ), "登记");
                _hTZTName.Add(Enum.GetName(typeof(HTZT), HTZT.HTZT_SP), "审批");
                _hTZTName.Add(Enum.GetName(typeof(HTZT), HTZT.HTZT_SH), "审核");
                _hTZTName.Add(Enum.GetName(typeof(HTZT), HTZT.HTZT_QD), "启动");
                _hTZTName.Add(Enum.GetName(typeof(HTZT), HTZT.HTZT_DQ), "到期");
                _hTZTName.Add(Enum.GetName(typeof(HTZT), HTZT.HTZT_ZZ), "终止");
                _hTZTName.Add(Enum.GetName(typeof(HTZT), HTZT.HTZT_QS), "清算");
                _hTZTName.Add(Enum.GetName(typeof(HTZT), HTZT.HTZT_FZ), "废止");
                _hTZTName.Add(Enum.GetName(typeof(HTZT), HTZT.HTZT_FZSP), "作废审批");
            }
        }
        /// <summary>
        /// 合同状态
        /// </summary>
        public static string HTZTNAME(HTZT htzt)
        {
            string retn = "";
            InitHTZTName();
            if (_hTZTName != null && _hTZTName.Count > 0)
            {
                // Example: HTZT.HTZT_QS (6) becomes the key "HTZT_QS" and returns "清算".
                retn = _hTZTName[System.Enum.GetName(typeof(HTZT), htzt)];
            }
            return retn;
        }
        /// <summary>
        /// 合同状态
        /// </summary>
        public static string HTZTNAME(string id)
        {
            InitHTZTName();
            // Example: "4" parses to 4, Enum.GetName gives "HTZT_DQ", and the label is "到期".
            return _hTZTName[System.Enum.GetName(typeof(HTZT), int.Parse(id))];
        }

        /// <summary>
        /// 收费项目
        /// </summary>
        public enum SFXMID
        {
            /// <summary>
            /// Numbers start at 1000 and are not listed in value order: 1011 comes before 1100, and
            /// SFXMID_TCZJ (1010) is declared after SFXMID_SY (1100). SFXMID_SY and SFXMID_TCWYF
            /// share 1100, so at run time they are the same value, and no method here can tell them
            /// apart.
            /// </summary>
            SFXMID_ZJ = 1000,
            SFXMID_GGF = 1001,
            SFXMID_CDF = 1002,
            SFXMID_LSKK = 1003,
            SFXMID_ZXGLF = 1004,
            SFXMID_WYF = 1005,
            SFXMID_DJ = 1006,
            SFXMID_ZXBZJ = 1007,
            SFXMID_BZJTK = 1008,
            SFXMID_BZJTK2 = 1009,
            SFXMID_XSD = 1011,
            SFXMID_SY = 1100,
            SFXMID_TCZJ = 1010,
            /// <summary>
            /// Because this member equals SFXMID_SY, SFXMNAME(SFXMID.SFXMID_TCWYF) returns the same
            /// label as SFXMNAME(SFXMID.SFXMID_SY).
            /// </summary>
            SFXMID_TCWYF = 1100
        }
        /// <summary>
        /// SFXMID_TCWYF has the number of SFXMID_SY and is not added to this table: Enum.GetName
        /// gives one name for 1100.
        /// </summary>
        private static Dictionary<string, string> _sfxmName = null;
        /// <summary>
        /// 收费项目
        /// </summary>
        private static void InitSFXMName()
        {
            // Creates and fills SFXMID's table: thirteen entries for the fourteen declared
            // members, since two of them share one value.
            if (_sfxmName == null)
            {
                _sfxmName = new Dictionary<string, string>();
            }
            if (_sfxmName.Count <= 0)
            {
                _sfxmName.Add(Enum.GetName(typeof(SFXMID), SFXMID.SFXMID_ZJ), "租金");
                _sfxmName.Add(Enum.GetName(typeof(SFXMID), SFXMID.SFXMID_GGF), "广告费");
                _sfxmName.Add(Enum.GetName(typeof(SFXMID), SFXMID.SFXMID_CDF), "临时场地费");
                _sfxmName.Add(Enum.GetName(typeof(SFXMID), SFXMID.SFXMID_LSKK), "临时扣款");
                _sfxmName.Add(Enum.GetName(typeof(SFXMID), SFXMID.SFXMID_ZXGLF), "装修管理费");
                _sfxmName.Add(Enum.GetName(typeof(SFXMID), SFXMID.SFXMID_WYF), "物业费");
                _sfxmName.Add(Enum.GetName(typeof(SFXMID), SFXMID.SFXMID_DJ), "定金");
                _sfxmName.Add(Enum.GetName(typeof(SFXMID), SFXMID.SFXMID_ZXBZJ), "装修保证金");
                _sfxmName.Add(Enum.GetName(typeof(SFXMID), SFXMID.SFXMID_BZJTK), "履约保证金头款");
                _sfxmName.Add(Enum.GetName(typeof(SFXMID), SFXMID.SFXMID_BZJTK2), "履约保证金头款2");
                _sfxmName.Add(Enum.GetName(typeof(SFXMID), SFXMID.SFXMID_XSD), "销售返款单");
                // The key is whatever name Enum.GetName gives for 1100. The SFXMNAME overloads
                // compute their keys the same way, so a lookup for 1100 always finds this entry. A
                // separate Add for SFXMID_TCWYF would produce the same key, and Add would throw
                // ArgumentException.
                _sfxmName.Add(Enum.GetName(typeof(SFXMID), SFXMID.SFXMID_SY), "收益");
                _sfxmName.Add(Enum.GetName(typeof(SFXMID), SFXMID.SFXMID_TCZJ), "提成租金");
            }
        }
        /// <summary>
        /// 收费项目
        /// </summary>
        public static string SFXMNAME(SFXMID sfxmid)
        {
            string retn = "";
            InitSFXMName();
            if (_sfxmName != null && _sfxmName.Count > 0)
            {
                // Example: SFXMID.SFXMID_ZXBZJ (1007) gives the key "SFXMID_ZXBZJ" and returns
                // "装修保证金".
                retn = _sfxmName[System.Enum.GetName(typeof(SFXMID), sfxmid)];
            }
            return retn;
        }
        /// <summary>
        ///  收费项目
        /// </summary>
        public static string SFXMNAME(string id)
        {
            InitSFXMName();
            // Only the thirteen numbers 1000 to 1011 and 1100 resolve; "1012" or "999" gives a
            // null key and throws. Example: "1010" returns "提成租金".
            return _sfxmName[System.Enum.GetName(typeof(SFXMID), int.Parse(id))];
        }
        /// <summary>
        ///  收费方式
        /// </summary>
        public enum SFFS
        {
            /// <summary>
            /// Four members numbered 0 to 3, so SFFSNAME(string) accepts only "0" to "3".
            /// </summary>
            SFFSSTATUS_GDJE = 0,
            SFFSSTATUS_SXJEBL = 1,
            SFFSSTATUS_ZJBL = 2,
            SFFSSTATUS_MPMDJ = 3
        }
        private static Dictionary<string, string> _SFFSName = null;
        /// <summary>
        /// 收费方式
        /// </summary>
        private static void InitSFFSName()
        {
            // Lazy fill for SFFS. The two SFFSNAME overloads are its only callers.
            if (_SFFSName == null)
            {
                _SFFSName = new Dictionary<string, string>();
            }
            if (_SFFSName.Count <= 0)
            {
                _SFFSName.Add(Enum.GetName(typeof(SFFS), SFFS.SFFSSTATUS_GDJE), "固定金额");
                _SFFSName.Add(Enum.GetName(typeof(SFFS), SFFS.SFFSSTATUS_SXJEBL), "销售金额比率");
                _SFFSName.Add(Enum.GetName(typeof(SFFS), SFFS.SFFSSTATUS_ZJBL), "租金比率");
                _SFFSName.Add(Enum.GetName(typeof(SFFS), SFFS.SFFSSTATUS_MPMDJ), "每平米单价");
            }
        }
        /// <summary>
        /// 收费方式
        /// </summary>
        public static string SFFSNAME(SFFS sffs)
        {
            string retn = "";
            InitSFFSName();
            if (_SFFSName != null && _SFFSName.Count > 0)
            {
                // Example: SFFS.SFFSSTATUS_ZJBL (2) gives the key "SFFSSTATUS_ZJBL" and returns
                // "租金比率".
                retn = _SFFSName[System.Enum.GetName(typeof(SFFS), sffs)];
            }
            return retn;
        }
        /// <summary>
        ///  收费方式
        /// </summary>
        public static string SFFSNAME(string id)
        {
            InitSFFSName();
            // Example: " 3" parses to 3 despite the leading space, and the result is "每平米单价".
            return _SFFSName[System.Enum.GetName(typeof(SFFS), int.Parse(id))];
        }

        /// <summary>
        /// 费款类型
        /// </summary>
        public enum FKLX
        {
            /// <summary>
            /// Numbers start at 1, so KFLXNAME("0") names no member and throws. default(FKLX) is
            /// also 0, so an unassigned FKLX value passed to KFLXNAME(FKLX) produces a null key as
            /// well.
            /// </summary>
            FKLX_DJ = 1,
            FKLX_JSD = 2,
            FKLX_YFK = 3,
            FKLX_FH = 4,
            FKLX_ALL = 5,
            FKLX_ZZJF = 6
        }
        /// <summary>
        /// FKLX's table. Only the two KFLXNAME overloads read it.
        /// </summary>
        private static Dictionary<string, string> _FKLXName = null;
        /// <summary>
        ///费款类型
        /// </summary>
        private static void InitFKLXName()
        {
            if (_FKLXName == null)
            {
                _FKLXName = new Dictionary<string, string>();
            }
            if (_FKLXName.Count <= 0)
            {
                _FKLXName.Add(Enum.GetName(typeof(FKLX), FKLX.FKLX_DJ), "保证金");
                _FKLXName.Add(Enum.GetName(typeof(FKLX), FKLX.FKLX_JSD), "结算单");
                _FKLXName.Add(Enum.GetName(typeof(FKLX), FKLX.FKLX_YFK), "预付款");
                _FKLXName.Add(Enum.GetName(typeof(FKLX), FKLX.FKLX_FH), "余款返还");
                // This label is two single-quote characters, not an empty string, so KFLXNAME
                // returns a two-character string for FKLX_ALL.
                _FKLXName.Add(Enum.GetName(typeof(FKLX), FKLX.FKLX_ALL), "''");
                _FKLXName.Add(Enum.GetName(typeof(FKLX), FKLX.FKLX_ZZJF), "自助缴费");
            }
        }
        /// <summary>
        /// 费款名称
        /// </summary>
        public static string KFLXNAME(FKLX fklx)
        {
            string retn = "";
            InitFKLXName();
            if (_FKLXName != null && _FKLXName.Count > 0)
            {
                // Example: FKLX.FKLX_YFK (3) gives the key "FKLX_YFK" and returns "预付款".
                retn = _FKLXName[System.Enum.GetName(typeof(FKLX), fklx)];
            }
            return retn;
        }
        /// <summary>
        /// 费款名称
        /// </summary>
        public static string KFLXNAME(string id)
        {
            InitFKLXName();
            // Example: "6" resolves to FKLX_ZZJF and returns "自助缴费".
            return _FKLXName[System.Enum.GetName(typeof(FKLX), int.Parse(id))];
        }


        /// <summary>
        /// 缴费单状态
        /// </summary>
        public enum JFDZT
        {
            /// <summary>
            /// No member is numbered 2. JFDZTNAME("2") gets a null key from Enum.GetName and throws
            /// ArgumentNullException, and a value cast as (JFDZT)2 does the same in the enum
            /// overload.
            /// </summary>
            JFDZT_WSH = 0,
            JFDZT_YSP = 1,
            JFDZT_QFK = 3
        }
        private static Dictionary<string, string> _JFDZTName = null;
        /// <summary>
        /// 缴费单状态
        /// </summary>
        private static void InitJFDZTName()
        {
            // Creates and fills JFDZT's three-entry table on first use.
            if (_JFDZTName == null)
            {
                _JFDZTName = new Dictionary<string, string>();
            }
            if (_JFDZTName.Count <= 0)
            {
                _JFDZTName.Add(Enum.GetName(typeof(JFDZT), JFDZT.JFDZT_WSH), "未审核");
                _JFDZTName.Add(Enum.GetName(typeof(JFDZT), JFDZT.JFDZT_YSP), "已审批");
                _JFDZTName.Add(Enum.GetName(typeof(JFDZT), JFDZT.JFDZT_QFK), "全额付款");
            }
        }
        /// <summary>
        /// 缴费单状态
        /// </summary>
        public static string JFDZTNAME(JFDZT jfdzt)
        {
            string retn = "";
            InitJFDZTName();
            if (_JFDZTName != null && _JFDZTName.Count > 0)
            {
                // Example: JFDZT.JFDZT_QFK (3) gives the key "JFDZT_QFK" and returns "全额付款".
                retn = _JFDZTName[System.Enum.GetName(typeof(JFDZT), jfdzt)];
            }
            return retn;
        }
        /// <summary>
        /// 缴费单状态
        /// </summary>
        public static string JFDZTNAME(string jfdzt)
        {
            InitJFDZTName();
            // This parameter holds the number as text, although it has the same name as the enum
            // overload's parameter. Example: "1" returns "已审批".
            return _JFDZTName[System.Enum.GetName(typeof(JFDZT), int.Parse(jfdzt))];
        }

        /// <summary>
        /// 收费项目类别
        /// </summary>
        public enum SFXMLB
        {
            /// <summary>
            /// Member names use the prefix SFLX_, and the table keys are exactly those names, for
            /// example "SFLX_ZQ". Six members numbered 0 to 5.
            /// </summary>
            SFLX_DJ = 0,
            SFLX_ONCE = 1,
            SFLX_ZQ = 2,
            SFLX_NY = 3,
            SFLX_FW = 4,
            SFLX_QT = 5
        }
        private static Dictionary<string, string> _SFXMLBName = null;
        /// <summary>
        /// 收费项目类别
        /// </summary>
        private static void InitSFXMLBName()
        {
            // Creates and fills SFXMLB's table on first use, using the same null and empty checks
            // as the other tables.
            if (_SFXMLBName == null)
            {
                _SFXMLBName = new Dictionary<string, string>();
            }
            if (_SFXMLBName.Count <= 0)
            {
                _SFXMLBName.Add(Enum.GetName(typeof(SFXMLB), SFXMLB.SFLX_DJ), "保证金押金");
                _SFXMLBName.Add(Enum.GetName(typeof(SFXMLB), SFXMLB.SFLX_ONCE), "一次性、临时收费");
                _SFXMLBName.Add(Enum.GetName(typeof(SFXMLB), SFXMLB.SFLX_ZQ), "每月收费");
                _SFXMLBName.Add(Enum.GetName(typeof(SFXMLB), SFXMLB.SFLX_NY), "能源费");
                _SFXMLBName.Add(Enum.GetName(typeof(SFXMLB), SFXMLB.SFLX_FW), "服务收费");
                _SFXMLBName.Add(Enum.GetName(typeof(SFXMLB), SFXMLB.SFLX_QT), "其他收费");
            }
        }
        /// <summary>
        /// 收费项目类别
        /// </summary>
        public static string SFXMLBNAME(SFXMLB sfxmlb)
        {
            string retn = "";
            InitSFXMLBName();
            if (_SFXMLBName != null && _SFXMLBName.Count > 0)
            {
                // Example: SFXMLB.SFLX_NY (3) gives the key "SFLX_NY" and returns "能源费".
                retn = _SFXMLBName[System.Enum.GetName(typeof(SFXMLB), sfxmlb)];
            }
            return retn;
        }
        /// <summary>
        /// 收费项目类别
        /// </summary>
        public static string SFXMLBNAME(string id)
        {
            InitSFXMLBName();
            // Example: "5" returns "其他收费", while "6" names no member and throws.
            return _SFXMLBName[System.Enum.GetName(typeof(SFXMLB), int.Parse(id))];
        }
        /// <summary>
        /// 单元类型
        /// </summary>
        public enum DYLX
        {
            /// <summary>
            /// Five members numbered 0 to 4 without gaps.
            /// </summary>
            DYLX_DP = 0,
            DYLX_LSCD = 1,
            DYLX_GGW = 2,
            DYLX_XZJ = 3,
            DYLX_CK = 4
        }
        private static Dictionary<string, string> _DYLXName = null;
        /// <summary>
        /// 单元类型
        /// </summary>
        private static void InitDYLXName()
        {
            if (_DYLXName == null)
            {
                // Runs only while the field is still null, which happens once for the class's
                // lifetime, because nothing resets it.
                _DYLXName = new Dictionary<string, string>();
            }
            if (_DYLXName.Count <= 0)
            {
                _DYLXName.Add(Enum.GetName(typeof(DYLX), DYLX.DYLX_DP), "店铺");
                _DYLXName.Add(Enum.GetName(typeof(DYLX), DYLX.DYLX_LSCD), "临时场地");
                _DYLXName.Add(Enum.GetName(typeof(DYLX), DYLX.DYLX_GGW), "广告位");
                _DYLXName.Add(Enum.GetName(typeof(DYLX), DYLX.DYLX_XZJ), "写字间");
                _DYLXName.Add(Enum.GetName(typeof(DYLX), DYLX.DYLX_CK), "仓库");
            }
        }
        /// <summary>
        /// 单元类型
        /// </summary>
        public static string DYLXNAME(DYLX dylx)
        {
            string retn = "";
            InitDYLXName();
            if (_DYLXName != null && _DYLXName.Count > 0)
            {
                // Example: DYLX.DYLX_GGW (2) gives the key "DYLX_GGW" and returns "广告位".
                retn = _DYLXName[System.Enum.GetName(typeof(DYLX), dylx)];
            }
            return retn;
        }
        /// <summary>
        /// 单元类型
        /// </summary>
        public static string DYLXNAME(string dylx)
        {
            InitDYLXName();
            // Example: "4" returns "仓库". Text that is not a whole number, such as "2.0", makes
            // int.Parse throw FormatException before any lookup.
            return _DYLXName[System.Enum.GetName(typeof(DYLX), int.Parse(dylx))];
        }


        /// <summary>
        /// 引进状态
        /// </summary>
        public enum SBZT
        {
            /// <summary>
            /// Five members numbered 0 to 4. SBZTNAME resolves only those numbers.
            /// </summary>
            SBZT_DJ = 0,
            SBZT_JH = 1,
            SBZT_QT = 2,
            SBZT_YJ = 3,
            SBZT_ZZ = 4
        }
        private static Dictionary<string, string> _SBZTName = null;
        /// <summary>
        /// 引进状态
        /// </summary>
        private static void InitSBZTName()
        {
            if (_SBZTName == null)
            {
                _SBZTName = new Dictionary<string, string>();
            }
            if (_SBZTName.Count <= 0)
            {
                _SBZTName.Add(Enum.GetName(typeof(SBZT), SBZT.SBZT_DJ), "登记");
                _SBZTName.Add(Enum.GetName(typeof(SBZT), SBZT.SBZT_JH), "计划");
                _SBZTName.Add(Enum.GetName(typeof(SBZT), SBZT.SBZT_QT), "洽谈");
                _SBZTName.Add(Enum.GetName(typeof(SBZT), SBZT.SBZT_YJ), "引进");
                _SBZTName.Add(Enum.GetName(typeof(SBZT), SBZT.SBZT_ZZ), "终止");
            }
        }
        /// <summary>
        /// 引进状态
        /// </summary>
        public static string SBZTNAME(SBZT sbzt)
        {
            string retn = "";
            InitSBZTName();
            if (_SBZTName != null && _SBZTName.Count > 0)
            {
                // Example: SBZT.SBZT_YJ (3) gives the key "SBZT_YJ" and returns "引进".
                retn = _SBZTName[System.Enum.GetName(typeof(SBZT), sbzt)];
            }
            return retn;
        }
        /// <summary>
        /// 引进状态
        /// </summary>
        public static string SBZTNAME(string sbzt)
        {
            InitSBZTName();
            // Example: "0" returns "登记".
            return _SBZTName[System.Enum.GetName(typeof(SBZT), int.Parse(sbzt))];
        }
        /// <summary>
        /// 店铺状态
        /// </summary>
        public enum DPZT
        {
            /// <summary>
            /// DPZT_SP is 4 and comes after DPZT_ZZ (3). Lookups go by value, so DPZTNAME("4")
            /// gives "审批".
            /// </summary>
            DPZT_DJ = 0,
            DPZT_ZC = 1,
            DPZT_ZF = 2,
            DPZT_ZZ = 3,
            DPZT_SP = 4
        }
        private static Dictionary<string, string> _DPZTName = null;
        /// <summary>
        /// 店铺状态
        /// </summary>
        private static void InitDPZTName()
        {
            // Creates DPZT's dictionary the first time any DPZTNAME overload runs.
            if (_DPZTName == null)
            {
                _DPZTName = new Dictionary<string, string>();
            }
            if (_DPZTName.Count <= 0)
            {
                _DPZTName.Add(Enum.GetName(typeof(DPZT), DPZT.DPZT_DJ), "登记");
                _DPZTName.Add(Enum.GetName(typeof(DPZT), DPZT.DPZT_ZC), "正常");
                _DPZTName.Add(Enum.GetName(typeof(DPZT), DPZT.DPZT_ZF), "作废");
                _DPZTName.Add(Enum.GetName(typeof(DPZT), DPZT.DPZT_ZZ), "终止");
                _DPZTName.Add(Enum.GetName(typeof(DPZT), DPZT.DPZT_SP), "审批");
            }
        }
        /// <summary>
        /// 店铺状态
        /// </summary>
        public static string DPZTNAME(DPZT dpzt)
        {
            string retn = "";
            InitDPZTName();
            if (_DPZTName != null && _DPZTName.Count > 0)
            {
                // Example: DPZT.DPZT_ZC (1) gives the key "DPZT_ZC" and returns "正常".
                retn = _DPZTName[System.Enum.GetName(typeof(DPZT), dpzt)];
            }
            return retn;
        }
        /// <summary>
        /// 店铺状态
        /// </summary>
        public static string DPZTNAME(string dpzt)
        {
            InitDPZTName();
            // Example: "2" returns "作废".
            return _DPZTName[System.Enum.GetName(typeof(DPZT), int.Parse(dpzt))];
        }

        /// <summary>
        /// 店铺租用状态
        /// </summary>
        public enum DPZYZT
        {
            /// <summary>
            /// Seven members numbered 0 to 6 without gaps.
            /// </summary>
            DPZYZT_BKZ = 0,
            DPZYZT_KZ = 1,
            DPZYZT_YD = 2,
            DPZYZT_YX = 3,
            DPZYZT_QY = 4,
            DPZYZT_ZY = 5,
            DPZYZT_JY = 6
        }
        private static Dictionary<string, string> _DPZYZTName = null;
        /// <summary>
        /// 店铺租用状态
        /// </summary>
        private static void InitDPZYZTName()
        {
            // Creates and fills DPZYZT's table on first use.
            if (_DPZYZTName == null)
            {
                _DPZYZTName = new Dictionary<string, string>();
            }
            if (_DPZYZTName.Count <= 0)
            {
                _DPZYZTName.Add(Enum.GetName(typeof(DPZYZT), DPZYZT.DPZYZT_BKZ), "不可租");
                _DPZYZTName.Add(Enum.GetName(typeof(DPZYZT), DPZYZT.DPZYZT_KZ), "空置");
                _DPZYZTName.Add(Enum.GetName(typeof(DPZYZT), DPZYZT.DPZYZT_YD), "预定");
                _DPZYZTName.Add(Enum.GetName(typeof(DPZYZT), DPZYZT.DPZYZT_YX), "意向");
                _DPZYZTName.Add(Enum.GetName(typeof(DPZYZT), DPZYZT.DPZYZT_QY), "签约");
                _DPZYZTName.Add(Enum.GetName(typeof(DPZYZT), DPZYZT.DPZYZT_ZY), "租用");
                _DPZYZTName.Add(Enum.GetName(typeof(DPZYZT), DPZYZT.DPZYZT_JY), "禁用");
            }
        }
        /// <summary>
        /// 店铺租用状态
        /// </summary>
        public static string DPZYZTNAME(DPZYZT dpzyzt)
        {
            string retn = "";
            InitDPZYZTName();
            if (_DPZYZTName != null && _DPZYZTName.Count > 0)
            {
                // Example: DPZYZT.DPZYZT_ZY (5) gives the key "DPZYZT_ZY" and returns "租用".
                retn = _DPZYZTName[System.Enum.GetName(typeof(DPZYZT), dpzyzt)];
            }
            return retn;
        }
        /// <summary>
        /// 店铺租用状态
        /// </summary>
        public static string DPZYZTNAME(string dpzyzt)
        {
            InitDPZYZTName();
            // Example: "6" returns "禁用", while "7" names no member and throws.
            return _DPZYZTName[System.Enum.GetName(typeof(DPZYZT), int.Parse(dpzyzt))];
        }

        /// <summary>
        /// 店铺使用状态
        /// </summary>
        public enum DPSYZT
        {
            /// <summary>
            /// Six members numbered 0 to 5 without gaps.
            /// </summary>
            DPSYZT_WSY = 0,
            DPSYZT_QY = 1,
            DPSYZT_JC = 2,
            DPSYZT_ZX = 3,
            DPSYZT_KY = 4,
            DPSYZT_TC = 5
        }
        private static Dictionary<string, string> _DPSYZTName = null;
        /// <summary>
        /// 店铺使用状态
        /// </summary>
        private static void InitDPSYZTName()
        {
            // Creates DPSYZT's dictionary the first time either DPSYZTNAME overload runs.
            if (_DPSYZTName == null)
            {
                _DPSYZTName = new Dictionary<string, string>();
            }
            if (_DPSYZTName.Count <= 0)
            {
                _DPSYZTName.Add(Enum.GetName(typeof(DPSYZT), DPSYZT.DPSYZT_WSY), "未使用");
                _DPSYZTName.Add(Enum.GetName(typeof(DPSYZT), DPSYZT.DPSYZT_QY), "签约");
                _DPSYZTName.Add(Enum.GetName(typeof(DPSYZT), DPSYZT.DPSYZT_JC), "进场");
                _DPSYZTName.Add(Enum.GetName(typeof(DPSYZT), DPSYZT.DPSYZT_ZX), "装修");
                _DPSYZTName.Add(Enum.GetName(typeof(DPSYZT), DPSYZT.DPSYZT_KY), "开业");
                _DPSYZTName.Add(Enum.GetName(typeof(DPSYZT), DPSYZT.DPSYZT_TC), "退场");
            }
        }
        /// <summary>
        /// 店铺使用状态
        /// </summary>
        public static string DPSYZTNAME(DPSYZT dpsyzt)
        {
            string retn = "";
            InitDPSYZTName();
            if (_DPSYZTName != null && _DPSYZTName.Count > 0)
            {
                // Example: DPSYZT.DPSYZT_KY (4) gives the key "DPSYZT_KY" and returns "开业".
                retn = _DPSYZTName[System.Enum.GetName(typeof(DPSYZT), dpsyzt)];
            }
            return retn;
        }
        /// <summary>
        /// 店铺使用状态
        /// </summary>
        public static string DPSYZTNAME(string dpsyzt)
        {
            InitDPSYZTName();
            // Example: "0" returns "未使用".
            return _DPSYZTName[System.Enum.GetName(typeof(DPSYZT), int.Parse(dpsyzt))];
        }

        /// <summary>
        /// 水牌状态
        /// </summary>
        public enum SPZT
        {
            /// <summary>
            /// Four members numbered 0 to 3. Their labels are the same as DPZT's first four.
            /// </summary>
            SPZT_DJ = 0,
            SPZT_ZC = 1,
            SPZT_ZF = 2,
            SPZT_ZZ = 3
        }
        private static Dictionary<string, string> _SPZTName = null;
        /// <summary>
        /// 水牌状态
        /// </summary>
        private static void InitSPZTName()
        {
            if (_SPZTName == null)
            {
                _SPZTName = new Dictionary<string, string>();
            }
            if (_SPZTName.Count <= 0)
            {
                _SPZTName.Add(Enum.GetName(typeof(SPZT), SPZT.SPZT_DJ), "登记");
                _SPZTName.Add(Enum.GetName(typeof(SPZT), SPZT.SPZT_ZC), "正常");
                _SPZTName.Add(Enum.GetName(typeof(SPZT), SPZT.SPZT_ZF), "作废");
                _SPZTName.Add(Enum.GetName(typeof(SPZT), SPZT.SPZT_ZZ), "终止");
            }
        }
        /// <summary>
        /// 水牌状态
        /// </summary>
        public static string SPZTNAME(SPZT spzt)
        {
            string retn = "";
            InitSPZTName();
            if (_SPZTName != null && _SPZTName.Count > 0)
            {
                // Example: SPZT.SPZT_ZZ (3) gives the key "SPZT_ZZ" and returns "终止".
                retn = _SPZTName[System.Enum.GetName(typeof(SPZT), spzt)];
            }
            return retn;
        }
        /// <summary>
        /// 水牌状态
        /// </summary>
        public static string SPZTNAME(string spzt)
        {
            InitSPZTName();
            // Example: "4" names no member here, although it does in DPZT, so it throws.
            return _SPZTName[System.Enum.GetName(typeof(SPZT), int.Parse(spzt))];
        }

        /// <summary>
        /// 商品档案状态
        /// </summary>
        public enum typeSPXX_STATUS
        {
            /// <summary>
            /// -1 is a declared member, so typeSPXX_STATUSName("-1") parses to -1 and returns
            /// "特殊商品". Numbers run from -1 to 5 without gaps.
            /// </summary>
            SPXXZT_SPECIAL = -1,
            SPXXZT_NORMAL = 0,
            SPXXZT_WSH = 1,
            SPXXZT_TAOTAI = 2,
            SPXXZT_XP = 3,
            SPXXZT_ZT = 4,
            SPXXZT_ZZ = 5
        }
        private static Dictionary<string, string> _typeSPXX_STATUSName = null;
        /// <summary>
        /// 商品档案状态
        /// </summary>
        private static void InitSpxxName()
        {
            // Creates and fills the typeSPXX_STATUS table. Both typeSPXX_STATUSName overloads call
            // it first.
            if (_typeSPXX_STATUSName == null)
            {
                _typeSPXX_STATUSName = new Dictionary<string, string>();
            }
            if (_typeSPXX_STATUSName.Count <= 0)
            {
                _typeSPXX_STATUSName.Add(Enum.GetName(typeof(typeSPXX_STATUS), typeSPXX_STATUS.SPXXZT_SPECIAL), "特殊商品");
                _typeSPXX_STATUSName.Add(Enum.GetName(typeof(typeSPXX_STATUS), typeSPXX_STATUS.SPXXZT_NORMAL), "正常");
                _typeSPXX_STATUSName.Add(Enum.GetName(typeof(typeSPXX_STATUS), typeSPXX_STATUS.SPXXZT_WSH), "未审核");
                _typeSPXX_STATUSName.Add(Enum.GetName(typeof(typeSPXX_STATUS), typeSPXX_STATUS.SPXXZT_TAOTAI), "淘汰");
                _typeSPXX_STATUSName.Add(Enum.GetName(typeof(typeSPXX_STATUS), typeSPXX_STATUS.SPXXZT_XP), "新品");
                _typeSPXX_STATUSName.Add(Enum.GetName(typeof(typeSPXX_STATUS), typeSPXX_STATUS.SPXXZT_ZT), "暂停");
                _typeSPXX_STATUSName.Add(Enum.GetName(typeof(typeSPXX_STATUS), typeSPXX_STATUS.SPXXZT_ZZ), "终止");
            }
        }
        /// <summary>
        /// 商品档案状态
        /// </summary>
        public static string typeSPXX_STATUSName(typeSPXX_STATUS state)
        {
            string retn = "";
            InitSpxxName();
            if (_typeSPXX_STATUSName != null && _typeSPXX_STATUSName.Count > 0)
            {
                // Example: default(typeSPXX_STATUS) is 0, which is the declared member
                // SPXXZT_NORMAL, so an unassigned value still resolves and returns "正常".
                retn = _typeSPXX_STATUSName[System.Enum.GetName(typeof(typeSPXX_STATUS), state)];
            }
            return retn;
        }
        /// <summary>
        /// 商品档案状态
        /// </summary>
        public static string typeSPXX_STATUSName(string state)
        {
            InitSpxxName();
            // Example: "3" returns "新品".
            return _typeSPXX_STATUSName[System.Enum.GetName(typeof(typeSPXX_STATUS), int.Parse(state))];
        }

        /// <summary>
        /// 联营租赁结算方式
        /// </summary>
        public enum LYZLJSFS
        {
            /// <summary>
            /// Numbers run from 1 to 6, with no member for 0. Both the text "0" and
            /// default(LYZLJSFS) give a null key and throw.
            /// </summary>
            LYZLJSFS_WBD_WMB = 1,
            LYZLJSFS_GDMLE = 2,
            LYZLJSFS_YBD_WMB = 3,
            LYZLJSFS_YBDML_WMBML = 4,
            LYZLJSFS_YBD_YMB = 5,
            LYZLJSFS_YBDML_YMBML = 6
        }
        private static Dictionary<string, string> _LYZLJSFSName = null;
        /// <summary>
        /// 联营租赁结算方式
        /// </summary>
        private static void InitLYZLJSFSName()
        {
            // Creates LYZLJSFS's dictionary on first use.
            if (_LYZLJSFSName == null)
            {
                _LYZLJSFSName = new Dictionary<string, string>();
            }
            if (_LYZLJSFSName.Count <= 0)
            {
                _LYZLJSFSName.Add(Enum.GetName(typeof(LYZLJSFS), LYZLJSFS.LYZLJSFS_WBD_WMB), "无保底无目标");
                _LYZLJSFSName.Add(Enum.GetName(typeof(LYZLJSFS), LYZLJSFS.LYZLJSFS_GDMLE), "固定毛利额");
                _LYZLJSFSName.Add(Enum.GetName(typeof(LYZLJSFS), LYZLJSFS.LYZLJSFS_YBD_WMB), "有保底销售无目标销售");
                _LYZLJSFSName.Add(Enum.GetName(typeof(LYZLJSFS), LYZLJSFS.LYZLJSFS_YBDML_WMBML), "有保底毛利无目标毛利");
                _LYZLJSFSName.Add(Enum.GetName(typeof(LYZLJSFS), LYZLJSFS.LYZLJSFS_YBD_YMB), "有保底销售有目标销售");
                _LYZLJSFSName.Add(Enum.GetName(typeof(LYZLJSFS), LYZLJSFS.LYZLJSFS_YBDML_YMBML), "有保底毛利有目标毛利");
            }
        }
        /// <summary>
        /// 联营租赁结算方式
        /// </summary>
        public static string LYZLJSFSNAME(LYZLJSFS lyzljsfs)
        {
            string retn = "";
            InitLYZLJSFSName();
            if (_LYZLJSFSName != null && _LYZLJSFSName.Count > 0)
            {
                // Example: LYZLJSFS.LYZLJSFS_YBD_YMB (5) gives the key "LYZLJSFS_YBD_YMB" and
                // returns "有保底销售有目标销售".
                retn = _LYZLJSFSName[System.Enum.GetName(typeof(LYZLJSFS), lyzljsfs)];
            }
            return retn;
        }
        /// <summary>
        /// 联营租赁结算方式
        /// </summary>
        public static string LYZLJSFSNAME(string lyzljsfs)
        {
            InitLYZLJSFSName();
            // Example: "2" returns "固定毛利额".
            return _LYZLJSFSName[System.Enum.GetName(typeof(LYZLJSFS), int.Parse(lyzljsfs))];
        }

        /// <summary>
        /// 零售商品类型定义
        /// </summary>
        public enum SpType
        {
            /// <summary>
            /// 计品种商品
            /// </summary>
            ST_PINZHONG = 0,
            /// <summary>
            /// 零售大类商品
            /// </summary>
            ST_DALEI = 1,
            /// <summary>
            /// 零售细类商品
            /// </summary>
            ST_XILEI = 2,
            /// <summary>
            /// 出租柜组商品
            /// </summary>
            ST_CZGZ = 3,
            /// <summary>
            /// Fifth member, numbered 4. Its label is added in InitSpTypeName like those of the
            /// others.
            /// </summary>
            ST_GOLD = 4
        }
        /// <summary>
        /// Filled by InitSpTypeName on the first SpTypeName call.
        /// </summary>
        private static Dictionary<string, string> _SpTypeName = null;
        /// <summary>
        /// Uses the same create-then-fill steps as the other Init methods. Both SpTypeName
        /// overloads call it before reading.
        /// </summary>
        private static void InitSpTypeName()
        {
            if (_SpTypeName == null)
            {
                _SpTypeName = new Dictionary<string, string>();
            }
            if (_SpTypeName.Count <= 0)
            {
                _SpTypeName.Add(Enum.GetName(typeof(SpType), SpType.ST_PINZHONG), "计品种商品");
                // These labels are shorter than the summaries on the enum members: SpTypeName
                // returns "大类商品", not "零售大类商品".
                _SpTypeName.Add(Enum.GetName(typeof(SpType), SpType.ST_DALEI), "大类商品");
                _SpTypeName.Add(Enum.GetName(typeof(SpType), SpType.ST_XILEI), "细类商品");
                _SpTypeName.Add(Enum.GetName(typeof(SpType), SpType.ST_CZGZ), "出租柜组商品");
                _SpTypeName.Add(Enum.GetName(typeof(SpType), SpType.ST_GOLD), "黄金饰品");
            }
        }
        /// <summary>
        /// 零售商品类型定义
        /// </summary>
        public static string SpTypeName(SpType stype)
        {
            string retn = "";
            InitSpTypeName();
            if (_SpTypeName != null && _SpTypeName.Count > 0)
            {
                // Example: SpType.ST_CZGZ (3) gives the key "ST_CZGZ" and returns "出租柜组商品".
                retn = _SpTypeName[System.Enum.GetName(typeof(SpType), stype)];
            }
            return retn;
        }
        /// <summary>
        /// 零售商品类型定义
        /// </summary>
        public static string SpTypeName(string stype)
        {
            InitSpTypeName();
            // Example: "4" returns "黄金饰品".
            return _SpTypeName[System.Enum.GetName(typeof(SpType), int.Parse(stype))];
        }



        /// <summary>
        /// 负库存销售方式
        /// </summary>
        public enum typeFKCXS
        {
            /// <summary>
            /// Numbers run from -2 to 2, so negative text such as "-2" is valid. default(typeFKCXS)
            /// is 0, which is FKC_NOT.
            /// </summary>
            FKC_XLFKC = -2,
            FKC_XRFKC = -1,
            FKC_NOT = 0,
            FKC_YXDJXS = 1,
            FKC_FKC = 2
        }
        private static Dictionary<string, string> _typeFKCXSNAME = null;
        /// <summary>
        /// 负库存销售方式
        /// </summary>
        private static void InittypeFKCXSNAME()
        {
            // Creates and fills the typeFKCXS table on first use.
            if (_typeFKCXSNAME == null)
            {
                _typeFKCXSNAME = new Dictionary<string, string>();
            }
            if (_typeFKCXSNAME.Count <= 0)
            {
                _typeFKCXSNAME.Add(Enum.GetName(typeof(typeFKCXS), typeFKCXS.FKC_XLFKC), "允许限量负库存销售");
                _typeFKCXSNAME.Add(Enum.GetName(typeof(typeFKCXS), typeFKCXS.FKC_XRFKC), "允许限日负库存销售");
                _typeFKCXSNAME.Add(Enum.GetName(typeof(typeFKCXS), typeFKCXS.FKC_NOT), "不允许负库存销售");
                _typeFKCXSNAME.Add(Enum.GetName(typeof(typeFKCXS), typeFKCXS.FKC_YXDJXS), "以销定进销售");
                _typeFKCXSNAME.Add(Enum.GetName(typeof(typeFKCXS), typeFKCXS.FKC_FKC), "允许负库存销售");
            }
        }
        /// <summary>
        /// 负库存销售方式
        /// </summary>
        public static string typeFKCXSNAME(typeFKCXS stype)
        {
            string retn = "";
            InittypeFKCXSNAME();
            if (_typeFKCXSNAME != null && _typeFKCXSNAME.Count > 0)
            {
                // Example: typeFKCXS.FKC_YXDJXS (1) gives the key "FKC_YXDJXS" and returns
                // "以销定进销售".
                retn = _typeFKCXSNAME[System.Enum.GetName(typeof(typeFKCXS), stype)];
            }
            return retn;
        }
        /// <summary>
        /// 负库存销售方式
        /// </summary>
        public static string typeFKCXSNAME(string stype)
        {
            InittypeFKCXSNAME();
            // Example: "-1" returns "允许限日负库存销售".
            return _typeFKCXSNAME[System.Enum.GetName(typeof(typeFKCXS), int.Parse(stype))];
        }
        /// <summary>
        /// 报修单状态
        /// </summary>
        public enum BXDZT
        {
            /// <summary>
            /// No member is numbered 4, so BXDZTNAME("4") throws. Member names here begin with
            /// HTLB_, but each enum has its own dictionary, so keys such as "HTLB_BX" are looked up
            /// only in this table.
            /// </summary>
            HTLB_BX = 0,
            HTLB_PG = 1,
            HTLB_WX = 2,
            HTLB_LL = 3,
            HTLB_QR = 5,
            HTLB_SH = 6,
            HTLB_ZZ = 7
        }
        private static Dictionary<string, string> _BXDZTName = null;
        /// <summary>
        /// 报修单状态
        /// </summary>
        private static void InitBXDZTName()
        {
            // Creates BXDZT's dictionary the first time either BXDZTNAME overload runs.
            if (_BXDZTName == null)
            {
                _BXDZTName = new Dictionary<string, string>();
            }
            if (_BXDZTName.Count <= 0)
            {
                _BXDZTName.Add(Enum.GetName(typeof(BXDZT), BXDZT.HTLB_BX), "报修");
                _BXDZTName.Add(Enum.GetName(typeof(BXDZT), BXDZT.HTLB_PG), "派工");
                _BXDZTName.Add(Enum.GetName(typeof(BXDZT), BXDZT.HTLB_WX), "维修");
                _BXDZTName.Add(Enum.GetName(typeof(BXDZT), BXDZT.HTLB_LL), "领料");
                _BXDZTName.Add(Enum.GetName(typeof(BXDZT), BXDZT.HTLB_QR), "确认");
                _BXDZTName.Add(Enum.GetName(typeof(BXDZT), BXDZT.HTLB_SH), "审核");
                _BXDZTName.Add(Enum.GetName(typeof(BXDZT), BXDZT.HTLB_ZZ), "终止");
            }
        }
        /// <summary>
        /// 报修单状态
        /// </summary>
        public static string BXDZTNAME(BXDZT bxdzt)
        {
            string retn = "";
            InitBXDZTName();
            if (_BXDZTName != null && _BXDZTName.Count > 0)
            {
                // Example: BXDZT.HTLB_QR (5) gives the key "HTLB_QR" and returns "确认".
                retn = _BXDZTName[System.Enum.GetName(typeof(BXDZT), bxdzt)];
            }
            return retn;
        }
        /// <summary>
        /// 报修单状态
        /// </summary>
        public static string BXDZTNAME(string id)
        {
            InitBXDZTName();
            // Example: "7" returns "终止".
            return _BXDZTName[System.Enum.GetName(typeof(BXDZT), int.Parse(id))];
        }


        /// <summary>
        /// 结算方式定义
        /// </summary>
        public enum JsffType
        {
            /// <summary>
            /// Values are 1, 2, 5 and 4, in that order, with no 3 and no 0. Both JsffTypeName("3")
            /// and default(JsffType) give a null key and throw.
            /// </summary>
            JSFF_YFHK = 1,
            JSFF_ZQFK = 2,
            JSFF_YZQFK = 5,
            JSFF_QT = 4
        }

        /// <summary>
        /// JsffType's table, created and filled by InitJsffTypeName.
        /// </summary>
        private static Dictionary<string, string> _JsffTypeName = null;
        /// <summary>
        /// 结算方式定义
        /// </summary>
        private static void InitJsffTypeName()
        {
            if (_JsffTypeName == null)
            {
                _JsffTypeName = new Dictionary<string, string>();
            }
            if (_JsffTypeName.Count <= 0)
            {
                _JsffTypeName.Add(Enum.GetName(typeof(JsffType), JsffType.JSFF_YFHK), "预付货款");
                _JsffTypeName.Add(Enum.GetName(typeof(JsffType), JsffType.JSFF_ZQFK), "账期付款");
                // JSFF_YZQFK is 5 even though it is added third. Keys are names, so listing order
                // does not matter.
                _JsffTypeName.Add(Enum.GetName(typeof(JsffType), JsffType.JSFF_YZQFK), "月账期付款");
                _JsffTypeName.Add(Enum.GetName(typeof(JsffType), JsffType.JSFF_QT), "其他付款方法");
            }
        }
        /// <summary>
        /// 结算方式定义
        /// </summary>
        public static string JsffTypeName(JsffType stype)
        {
            string retn = "";
            InitJsffTypeName();
            if (_JsffTypeName != null && _JsffTypeName.Count > 0)
            {
                // Example: JsffType.JSFF_ZQFK (2) gives the key "JSFF_ZQFK" and returns "账期付款".
                retn = _JsffTypeName[System.Enum.GetName(typeof(JsffType), stype)];
            }
            return retn;
        }
        /// <summary>
        /// 结算方式定义
        /// </summary>
        public static string JsffTypeName(string stype)
        {
            InitJsffTypeName();
            // Example: "4" returns "其他付款方法".
            return _JsffTypeName[System.Enum.GetName(typeof(JsffType), int.Parse(stype))];
        }

        /// <summary>
        /// 维修单状态
        /// </summary>
        public enum WxdStatusType
        {
            /// <summary>
            /// The labels match those of the BXDZT members with the same suffixes, but the numbers
            /// differ: 确认 is 4 here and 5 in BXDZT. A stored number must therefore be read against
            /// the right enum. 2 and 3 name no member.
            /// </summary>
            WXD_BX = 0,
            WXD_PG = 1,
            WXD_QR = 4,
            WXD_SH = 5,
            WXD_ZZ = 6
        }
        private static Dictionary<string, string> _WxdStatusTypeName = null;
        /// <summary>
        /// 维修单状态
        /// </summary>
        private static void InitWxdStatusTypeName()
        {
            // Creates and fills WxdStatusType's table on first use.
            if (_WxdStatusTypeName == null)
            {
                _WxdStatusTypeName = new Dictionary<string, string>();
            }
            if (_WxdStatusTypeName.Count <= 0)
            {
                _WxdStatusTypeName.Add(Enum.GetName(typeof(WxdStatusType), WxdStatusType.WXD_BX), "报修");
                _WxdStatusTypeName.Add(Enum.GetName(typeof(WxdStatusType), WxdStatusType.WXD_PG), "派工");
                _WxdStatusTypeName.Add(Enum.GetName(typeof(WxdStatusType), WxdStatusType.WXD_QR), "确认");
                _WxdStatusTypeName.Add(Enum.GetName(typeof(WxdStatusType), WxdStatusType.WXD_SH), "审核");
                _WxdStatusTypeName.Add(Enum.GetName(typeof(WxdStatusType), WxdStatusType.WXD_ZZ), "终止");
            }
        }
        /// <summary>
        /// 维修单状态
        /// </summary>
        public static string WxdStatusTypeName(WxdStatusType stype)
        {
            string retn = "";
            InitWxdStatusTypeName();
            if (_WxdStatusTypeName != null && _WxdStatusTypeName.Count > 0)
            {
                // Example: WxdStatusType.WXD_SH (5) gives the key "WXD_SH" and returns "审核".
                retn = _WxdStatusTypeName[System.Enum.GetName(typeof(WxdStatusType), stype)];
            }
            return retn;
        }
        /// <summary>
        /// 维修单状态
        /// </summary>
        public static string WxdStatusTypeName(string stype)
        {
            InitWxdStatusTypeName();
            // Example: "4" returns "确认", while "2" names no member and throws.
            return _WxdStatusTypeName[System.Enum.GetName(typeof(WxdStatusType), int.Parse(stype))];
        }


        /// <summary>
        /// 商品管理类型  CodeType
        /// </summary>
        public enum BMLX
        {
            /// <summary>
            /// Has no label table or name method in this class. Its member NULL is an ordinary enum
            /// member with the value 2, not a null reference.
            /// </summary>
            QTBM = 0,
            GZXS = 1,
            NULL = 2
        }
    }
}
