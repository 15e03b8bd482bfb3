/*
 * Checks that the default Parameter_Pos row reaches SysVar, and that a reload picks up later
 * changes. MoneyBoxOut=4 is expected to give COM1 as the drawer port. The finally block resets the
 * parameters and reloads them, so other tests start from the defaults.
 */
using Xunit;

namespace POS.Tests
{
    [Collection("db")]
    public class SysParaTests
    {
        [Fact]
        public void ParametersOfTheDefaultRowReachSysVarAndFollowChanges()
        {
            DataHelperLocal.ExecuteSQL("update Parameter_Pos set mFMergedRowFlag=0");
            new SysClass().GetSysPara();
            Assert.Equal(1, SysVar.iStockID);
            Assert.Equal(1, SysVar.iClientPosID);
            Assert.Equal(0, SysVar.iCashBoxID);
            Assert.Equal(0, SysVar.financeID);
            Assert.False(SysVar.bMergedRowFlag);

            DataHelperLocal.ExecuteSQL("update Parameter_Pos set mFMergedRowFlag=1, MoneyBoxOut=4");
            try
            {
                new SysClass().GetSysPara();
                Assert.True(SysVar.bMergedRowFlag);
                // MoneyBoxOut=4 is expected to map to COM1.
                Assert.Equal("COM1", SysVar.sCashBoxPort);
            }
            finally
            {
                // Runs even when an assertion fails, so later tests start from the defaults.
                DataHelperLocal.ExecuteSQL("update Parameter_Pos set mFMergedRowFlag=0, MoneyBoxOut=0");
                new SysClass().GetSysPara();
            }
        }
    }
}
