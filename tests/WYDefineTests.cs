/*
 * Checks that each WYDefine name function returns a label both for a named constant and for a raw
 * string code, imported with using static.
 */
using BrireTo.Order.Manager.Manager_Base;
using Xunit;
using static BrireTo.Order.Manager.Manager_Base.WYDefine;

namespace BrireTo.Order.Manager.Tests
{
    public class WYDefineTests
    {
        [Fact]
        public void EachNameInBothForms()
        {
            // In each pair of assertions, the first passes a named constant and the second passes
            // a code string. Both forms must give a label from the same function.
            Assert.Equal("租赁合同", HTLBNAME(HTLB.HTLB_ZLHT));
            Assert.Equal("租赁合同", HTLBNAME("5"));
            Assert.Equal("合作", STATUSNAME(STATUS.STATUS_DQ));
            Assert.Equal("终止", STATUSNAME("4"));
            Assert.Equal("终止", HTZTNAME(HTZT.HTZT_ZZ));
            Assert.Equal("启动", HTZTNAME("3"));
            Assert.Equal("租金", SFXMNAME(SFXMID.SFXMID_ZJ));
            Assert.Equal("提成租金", SFXMNAME("1010"));
            Assert.Equal("租金比率", SFFSNAME(SFFS.SFFSSTATUS_ZJBL));
            Assert.Equal("每平米单价", SFFSNAME("3"));
            Assert.Equal("预付款", KFLXNAME(FKLX.FKLX_YFK));
            Assert.Equal("自助缴费", KFLXNAME("6"));
            Assert.Equal("全额付款", JFDZTNAME(JFDZT.JFDZT_QFK));
            Assert.Equal("未审核", JFDZTNAME("0"));
            Assert.Equal("能源费", SFXMLBNAME(SFXMLB.SFLX_NY));
            Assert.Equal("每月收费", SFXMLBNAME("2"));
            Assert.Equal("仓库", DYLXNAME(DYLX.DYLX_CK));
            Assert.Equal("临时场地", DYLXNAME("1"));
            Assert.Equal("引进", SBZTNAME(SBZT.SBZT_YJ));
            Assert.Equal("终止", SBZTNAME("4"));
            Assert.Equal("作废", DPZTNAME(DPZT.DPZT_ZF));
            Assert.Equal("审批", DPZTNAME("4"));
            Assert.Equal("预定", DPZYZTNAME(DPZYZT.DPZYZT_YD));
            Assert.Equal("禁用", DPZYZTNAME("6"));
            Assert.Equal("开业", DPSYZTNAME(DPSYZT.DPSYZT_KY));
            Assert.Equal("退场", DPSYZTNAME("5"));
            Assert.Equal("正常", SPZTNAME(SPZT.SPZT_ZC));
            Assert.Equal("终止", SPZTNAME("3"));
            Assert.Equal("新品", typeSPXX_STATUSName(typeSPXX_STATUS.SPXXZT_XP));
            // Codes can be negative, as "-1" here and "-2" for typeFKCXSNAME show.
            Assert.Equal("特殊商品", typeSPXX_STATUSName("-1"));
            Assert.Equal("固定毛利额", LYZLJSFSNAME(LYZLJSFS.LYZLJSFS_GDMLE));
            Assert.Equal("有保底毛利有目标毛利", LYZLJSFSNAME("6"));
            Assert.Equal("黄金饰品", SpTypeName(SpType.ST_GOLD));
            Assert.Equal("大类商品", SpTypeName("1"));
            Assert.Equal("允许负库存销售", typeFKCXSNAME(typeFKCXS.FKC_FKC));
            Assert.Equal("允许限量负库存销售", typeFKCXSNAME("-2"));
            // Constant names are used as they stand, even where their prefix differs from the
            // type's own.
            Assert.Equal("确认", BXDZTNAME(BXDZT.HTLB_QR));
            Assert.Equal("派工", BXDZTNAME("1"));
            Assert.Equal("月账期付款", JsffTypeName(JsffType.JSFF_YZQFK));
            Assert.Equal("其他付款方法", JsffTypeName("4"));
            Assert.Equal("审核", WxdStatusTypeName(WxdStatusType.WXD_SH));
            Assert.Equal("确认", WxdStatusTypeName("4"));
        }
    }
}
