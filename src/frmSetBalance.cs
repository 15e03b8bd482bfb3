/*
 * Settles one POS sale against a header (dtMaster) and lines (dtSlaver) that the caller supplies,
 * collecting payment rows in the table bound to gridBalace. AddBalance turns the typed amount and
 * the payment type in lbType.Tag into a row, with POS_PayJe as the part applied and FPayAmount as
 * the part tendered, and calls A_SaveData once tendered rows cover the payable amount. A_SaveData
 * settles each row still at FPayFlag 0 through remote services and flags it, so a retry skips it.
 * It then writes off coupons, books wallet change and saves header, lines and payments together.
 * sPosBillNo is created on first need and shared by every later step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using BaseLib;
using ControlLib;
using Newtonsoft.Json;


namespace POS
{
	/// <summary>
	/// 收银结算窗口
	/// </summary>
	public class frmSetBalance : BaseForm
	{
		/// <summary>
		/// Upper bound for PerformPolling's loop. With the two-second sleep after each query that
		/// does not end it, 40 queries keep the blocked caller waiting roughly 80 seconds plus
		/// query time.
		/// </summary>
		private const int MAX_POLLING_COUNT = 40; // 最大轮询次数（40次）
        private string orderId;
        #region 

        /// <summary>
        /// Bill header. Every method reads Rows[0], so the caller must set a table with at least
        /// one row before the form is shown. A_SaveData writes the final key, bill number and
        /// totals back into it.
        /// </summary>
        public DataTable dtMaster = null;
		/// <summary>
		/// Bill lines. Amounts are summed from mFAmount and mFActualAmount with mFPromType 99 left
		/// out, and the Load handler reads Rows[0], so the table must not be empty.
		/// </summary>
		public DataTable dtSlaver = null;
		/// <summary>
		/// Payment types loaded by BindType. A_GetMobilePayCode looks up indexes 8, 9 and 13 here,
		/// so a type filtered out for a non-member cannot be reached through a scanned code either.
		/// </summary>
		public DataTable dtPayInfo = null;
		/// <summary>
		/// A_SetPayFlag sets this false as soon as any payment is settled remotely, which makes
		/// FormClosing cancel every close. It becomes true again only after the bill saves.
		/// </summary>
		public bool bClosable = true;

		public string FirstProduct;
		/// <summary>
		/// Re-entry guard read by DoOK. AddBalance sets it true before saving and only DoOK's
		/// finally block clears it, so while it stays true DoOK returns at once.
		/// </summary>
		public bool bIsSendPay = false;
		/// <summary>
		/// Bill number. It stays empty until the first step that needs one (mall coupons,
		/// stored-value card, mobile payment or the final save) generates it, and every later step
		/// reuses that value.
		/// </summary>
		public string sPosBillNo = "";
		/// <summary>
		/// This field and the two below describe the most recent coupon accepted. AddBalance clears
		/// them before each new row and copies them into it, so only a coupon row carries non-zero
		/// values.
		/// </summary>
		public int sCouSendID = 0;
		public string sCouponNumber =null;
		public int sCouponType = 0;
		/// <summary>
		/// Time of the previous text change, used only by txtMoney_TextChanged_bak to measure the
		/// gap between keystrokes.
		/// </summary>
		private DateTime dLastTime = System.DateTime.Now;
		/// <summary>
		/// Two-row lookup: row 0 holds payment ids and row 1 the key codes that select them.
		/// BindType resizes it to one column per payment type, and txtMoney_KeyDown scans row 1 for
		/// the pressed key.
		/// </summary>
		public int[,] mKeyChr = new int[2, 7];
		/// <summary>
		/// Buttons per header row. BindType divides the payment type count by this to size the
		/// header.
		/// </summary>
		int pays_count = 5;
		/// <summary>
		/// mpayindex the caller wants preselected, with 0 meaning none. FormShowed applies it last
		/// through A_SetPayTypeFrom.
		/// </summary>
		public int mGetPayType = 0;
		/// <summary>
		/// Scanned payment code kept by A_GetMobilePayCode and passed on to the mobile payment
		/// dialogs and to the bank Pay call. It is cleared at the start of every AddBalance.
		/// </summary>
		public string sPayCode = "";
		public int mPosMemberID = 0;
        /// <summary>
        /// Mall member id found by A_GetCouponByMall. A_SetCouponState_Mall refuses to run while it
        /// is 0.
        /// </summary>
        public int mMallMemberID = 0;
        /// <summary>
        /// Set when any saved payment row has POS_PayID 0. It is public so the caller can act on
        /// the cash drawer after the dialog returns.
        /// </summary>
        public bool isOpenCashBox = false; //是否打开钱箱
        /// <summary>
        /// Points consumed by the latest conversion chosen in GetMemberConvertAmt. AddBalance
        /// writes its current value into FIntegralConvert of the row it adds, and A_SaveData sums
        /// that column over index 10 rows.
        /// </summary>
        decimal dIntegralConvertAmt = 0;
        /// <summary>
        /// Conversion query, formatted with {0} as the payable amount and {1} as the member id.
        /// FTotalConvertAmt is what the member's points above FLowIntegral buy in whole units of
        /// FAmount. FThisConvertAmt is the bill rounded down to whole units, and it is replaced by
        /// the total when the total does not exceed the bill. Example: 1050 points, low 50, 100
        /// points per unit of 5 gives total floor(1000/100)*5 = 50. A bill of 37.8 gives
        /// floor(37.8/5)*5 = 35, and since 50 &gt; 37.8 the value 35 stays.
        /// </summary>
        public string sql_convert = @"Declare @dBillAmount decimal(18,4) Set @dBillAmount = {0}
                SELECT VIP_UserInfo.VIP_InterID,VIP_UserInfo.UserName,t_FL_RebateConvert.FAmount AS FAmount, 
                      VIP_UserInfo.mSpareFs AS FMemberIntergral, t_FL_RebateConvert.FIntegral,
                      FLOOR((VIP_UserInfo.mSpareFs-t_FL_RebateConvert.FLowIntegral)/t_FL_RebateConvert.FIntegral)*t_FL_RebateConvert.FAmount as FTotalConvertAmt,
                      FLOOR(@dBillAmount/t_FL_RebateConvert.FAmount)*t_FL_RebateConvert.FAmount as FThisConvertAmt
                INTO #DATA FROM VIP_UserInfo INNER JOIN
                      t_FL_RebateConvert ON VIP_UserInfo.FVIP_Type = t_FL_RebateConvert.FVGItemID AND 
                      VIP_UserInfo.mSpareFs > t_FL_RebateConvert.FLowIntegral
                WHERE (t_FL_RebateConvert.FCheckFlag = 1) AND (t_FL_RebateConvert.FIntegral > 0) AND 
                      (VIP_UserInfo.mSpareFs > t_FL_RebateConvert.FLowIntegral) and (@dBillAmount >= t_FL_RebateConvert.FAmount)
                      and (t_FL_RebateConvert.FAmount > 0) and (VIP_UserInfo.VIP_InterID = {1})      
                Update #DATA set FThisConvertAmt = FTotalConvertAmt where FTotalConvertAmt <= @dBillAmount
                Select * from #DATA where FThisConvertAmt > 0
                drop table #DATA
                ";

        /// <summary>
        /// Send time of the payment in progress. SetMobilePay_PingAnBank stores it, and the polling
        /// thread reads it so its queries match the original order.
        /// </summary>
        private string _currentSendTime; // 保存当前轮询的参数

        /// <summary>
        /// Polling state shared between the calling thread and the polling thread.
        /// StartPollingAndWait resets all of it before each run.
        /// </summary>
        private int pollingCount = 0; // 当前轮询次数
        private bool isPaymentSuccessful = false; // 支付是否成功标志位
        private bool isPollingCompleted = false; // 轮询是否完成标志位
        /// <summary>
        /// Created unsignalled. PerformPolling sets it in its finally block, which releases
        /// StartPollingAndWait's WaitOne.
        /// </summary>
        private ManualResetEvent pollingCompletedEvent = new ManualResetEvent(false); // 线程同步事件

        #endregion

        /// <summary>
        /// A member id of 0 makes BindType hide the stored-value (1) and points (10) payment types.
        /// dtMaster and dtSlaver are still null here, so everything that needs amounts waits for
        /// FormShowed.
        /// </summary>
        public frmSetBalance(int iMemberID, int iPayType)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
            // Keeps the grid to its four declared columns, although the bound table carries many
            // more.
            gridBalace.AutoGenerateColumns = false;
            mGetPayType = iPayType;
            mPosMemberID = iMemberID;

            BindType(iMemberID);
			// BindBalance builds the bound payment table. It must run before anything reads
			// gridBalace.DataSource.
			BindBalance();


            // 初始化计时器
            inputTimer = new System.Windows.Forms.Timer();
            // Debounce: the change amount is recalculated only after input has paused for 200 ms.
            inputTimer.Interval = 200; // 延迟时间
            inputTimer.Tick += InputTimer_Tick;
        }

        private System.Windows.Forms.Timer inputTimer;

        /// <summary>
        /// Fires once per pause in typing. The text comparison skips the recalculation if the text
        /// changed again after the timer was restarted.
        /// </summary>
        private void InputTimer_Tick(object sender, EventArgs e)
        {
            inputTimer.Stop(); // 停止计时器，确保只触发一次
            if (txtSendKey.Text == lastInputText)
            {
                // 执行操作
                GetChangeAmt();
            }
        }

        /// <summary>
        /// Text captured at the last change and compared on each tick.
        /// </summary>
        private string lastInputText = ""; // 记录上次输入的文本



        #region 开窗初始化

        /// <summary>
        /// Runs once the form is visible, after the caller has filled dtMaster and dtSlaver.
        /// A_SetPosAmount must come first because every later step reads lblRealAmt. For a member,
        /// stored-value payment is offered first, and points conversion only when that was not
        /// taken. Mall coupons follow, then the caller's preset type, which overrides any type
        /// chosen earlier. Any of these steps may call AddBalance, which saves the bill and ends
        /// the dialog once payments reach the payable amount.
        /// </summary>
        protected override void FormShowed(object sender, EventArgs e)
		{
			base.FormShowed(sender, e);
			A_SetPosAmount();
            int iMemberID = CommFunc.ConvertDBNullToInt32(dtMaster.Rows[0]["mVIP_ID"]);

			if (CommFunc.ConvertDBNullToInt32(dtMaster.Rows[0]["mVIP_ID"])>0)
			{
				if (!GetVip_PayType(iMemberID.ToString()))
				{
					   GetVip_PayConvert(iMemberID.ToString()); //没有调用存储卡消费。只有这时也用兑换抵现
				}
			}
            // Returns at once unless mall coupon mode (bGetCouponID 3) is on and the member id is
            // non-zero.
            A_GetCouponByMall(iMemberID);  
			txtSendKey.Focus();   
			A_SetPayTypeFrom(mGetPayType);
           

        }

        #endregion

        #region 子方法

        //计算实付、找零金额
        private void A_SetPosAmount()
		{
			// Sums the lines, ignoring mFPromType 99. lblAmount gets the gross total and
			// txtDisAmount the gap between gross and actual. lblRealAmt gets the actual total
			// after SysFunction.GetRealAmount, and txtReduceAmount whatever that call removed.
			// Example: gross 100 and actual 92.37; if GetRealAmount gave 92.3, the discount is
			// 7.63 and the reduction 0.07.
			DataRow drMaster = dtMaster.Rows[0];
			object oAmount = dtSlaver.Compute("sum(mFAmount)", "mFPromType <> 99");
            // Compute yields DBNull when no line matches the filter. Both checks map a missing sum
            // to 0.
            oAmount = (oAmount == null) ? 0 : oAmount;
            oAmount= (oAmount == DBNull.Value) ? 0 : oAmount;
            lblAmount.Text = CommFunc.ConvertDBNullToDecimal(oAmount).ToString("#0.00##");

            object oActualAmt = dtSlaver.Compute("sum(mFActualAmount)", "mFPromType <> 99");
            oActualAmt = (oActualAmt == null) ? 0 : oActualAmt;
            oActualAmt = (oActualAmt == DBNull.Value) ? 0 : oActualAmt;
            txtDisAmount.Text = (CommFunc.ConvertDBNullToDecimal(oAmount) - CommFunc.ConvertDBNullToDecimal(oActualAmt)).ToString();

			SysFunction sysFuntion = new SysFunction();
			lblRealAmt.Text = sysFuntion.GetRealAmount(CommFunc.ConvertDBNullToDecimal(oActualAmt)).ToString("#0.00##");
            // Prefills the payable amount for one-key payment. An iFSendPayAmt of 1 leaves the
            // input empty instead.
            txtSendKey.Text = lblRealAmt.Text;
			if (SysVar.iFSendPayAmt==1) txtSendKey.Text = "";
			txtReduceAmount.Text = (CommFunc.ConvertDBNullToDecimal(oAmount) - CommFunc.ConvertDBNullToDecimal(lblRealAmt.Text) - CommFunc.ConvertDBNullToDecimal(txtDisAmount.Text)).ToString();
		}

       
        /// <summary>
        /// In mall coupon mode, asks the coupon service which coupons the member can use on this
        /// bill and adds one unsettled payment row per coupon. Returns true only when rows were
        /// added. The bill number is created here so that A_SetCouponState_Mall later sends the
        /// same number when writing these coupons off.
        /// </summary>
        private bool A_GetCouponByMall(int mMemberID)
        {
            //必须是购物券状态下，而且具备小程序的会员
            if (SysVar.bGetCouponID != 3 || mMemberID == 0) return false;

            // Both queries must return a row: the member needs a mall member id, and a coupon
            // payment type (index 3) must exist.
            string sql = $"SELECT FMallMemberID FROM VIP_UserInfo WHERE (VIP_InterID = {mMemberID}) and FMallMemberID > 0";
            DataTable dt = DataHelperLocal.GetDataTable(sql);
            sql = "SELECT mpayid,mpayindex, mpayname FROM PayTypeInfo WHERE (mpayindex = 3) and (IsNull(FDeleted,0) <> -1)";
            DataTable dtPay = DataHelperLocal.GetDataTable(sql);
            if (dt.Rows.Count ==0 || dtPay.Rows.Count == 0) return false;
            SysFunction sysFunction = new SysFunction();

            if (sPosBillNo == "")
                sPosBillNo = sysFunction.GetBillNo("POSDH", "Pr_PosK", "PBillNo");
            mMallMemberID = CommFunc.ConvertDBNullToInt32(dt.Rows[0]["FMallMemberID"]);
            decimal dPayAmt = CommFunc.ConvertDBNullToDecimal(lblAmount.Text);
            decimal dRealAmt = CommFunc.ConvertDBNullToDecimal(lblRealAmt.Text);
            // Nothing left to pay means no coupon is applied.
            if (dRealAmt <= 0) return false;

            // Each list entry is a Hashtable with CouponNo, CouponID, FType, Amount and optionally
            // FTimestamp, which the loop below reads.
            ArrayList alCoupoon = RmoWebService.GetCouponBudget(dtSlaver, mMallMemberID, sPosBillNo, dPayAmt, dRealAmt);
            if (alCoupoon == null || alCoupoon.Count < 1) return false;

            //NCC的购物券模式
            if (SysVar.financeID == Convert.ToInt32(sysEnum.enumFinance.NC5))
            {
                if (!NccController.GetCouponList_Ncc(ref alCoupoon, dRealAmt)) return false;
                if (NccController.SetCouponToPOS_Ncc(alCoupoon, dtSlaver))
                {
                    A_SetPosAmount();
                }
            }
            else
            {
                // The cashier is asked once using only the first coupon's amount, yet confirming
                // adds every coupon in the list.
                Hashtable htCoupon = (Hashtable)alCoupoon[0];
                string sMsgText = $"有{CommFunc.ConvertDBNullToDecimal(htCoupon["Amount"])}元的优惠券可以使用，要使用吗?";
                if (MessageBox.Show(sMsgText, "询问", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No) return false;
            }

            decimal dTotalAmt = 0;  //核销购物券的金额总合
            DataTable dtPayType = (DataTable)gridBalace.DataSource;
            DataRow dr_mallPay = dtPay.Rows[0];
            int payID = CommFunc.ConvertDBNullToInt32(dr_mallPay["mpayid"]);
            string payName = CommFunc.ConvertDBNullToString(dr_mallPay["mpayname"]);

            // FPayFlag 0 leaves each row for A_SetCouponState to write off at settlement. After
            // the loop the coupon fields hold the last coupon's values.
            foreach (Hashtable ht in alCoupoon)
            {
                sCouponNumber = CommFunc.ConvertDBNullToString(ht["CouponNo"]);
                sCouSendID = CommFunc.ConvertDBNullToInt32(ht["CouponID"]);
                sCouponType = CommFunc.ConvertDBNullToInt32(ht["FType"]);
                dTotalAmt += CommFunc.ConvertDBNullToDecimal(ht["Amount"]);
                DataRow drCoupon = dtPayType.NewRow();
                drCoupon["MInterID"] = dtMaster.Rows[0]["KInterID"];
                drCoupon["POS_PayID"] = payID;
                drCoupon["FPayIndex"] = CommFunc.ConvertDBNullToInt32(dr_mallPay["mpayindex"]);
                drCoupon["mpayname"] = payName;
                drCoupon["POS_PayJe"] = CommFunc.ConvertDBNullToDecimal(ht["Amount"]);
                drCoupon["FPayAmount"] = CommFunc.ConvertDBNullToDecimal(ht["Amount"]);
                drCoupon["POS_CardNo"] = sCouponNumber;
                drCoupon["FCouSendID"] = sCouSendID;
                drCoupon["FCouponType"] = sCouponType;
                drCoupon["FPayFlag"] = 0;  //暂时不向服务器写入值。
                drCoupon["FGiveBackAMT"] = 0;
                drCoupon["FGiveBackFlag"] = 0;
                drCoupon["FIntegralConvert"] = 0;
                // The timestamp travels in POS_Refno and is sent back as FTimestamp when the
                // coupons are written off.
                if (ht.Contains("FTimestamp"))
                    drCoupon["POS_Refno"] = CommFunc.ConvertDBNullToString(ht["FTimestamp"]);
                dtPayType.Rows.Add(drCoupon);
            }
  
            // Puts the unpaid remainder into the input; for example, payable 80 with coupons of 30
            // leaves 50. When the coupons cover everything, the input keeps its previous value.
            decimal dChange = CommFunc.ConvertDBNullToDecimal(lblRealAmt.Text);
            if (dChange > CommFunc.ConvertDBNullToDecimal(dTotalAmt))
            {
                txtSendKey.Text = (dChange - dTotalAmt).ToString("#0.####");   //传递剩余金额给付款控件
            }
            return true;
        }

        private void BindBalance()
		{
			// Returns payment rows with MInterID 0, plus computed columns that the rest of the
			// form filters on (FIntegralConvert, FPayFlag, FCouSendID, FCouponType), each
			// defaulting to 0. The grid binds to this table.
			string sql = @"select a.*,b.mpayname,CONVERT(Decimal(18,4),0) as FIntegralConvert,CONVERT(int,0) as FPayFlag,
                CONVERT(int,0) as FCouSendID,CONVERT(int,0) as FCouponType 
                from Pr_PosPay a left join PayTypeInfo b on a.POS_PayID = b.mpayid where a.MInterID = 0";
			DataTable dt = DataHelperLocal.GetDataTable(sql);
			gridBalace.DataSource = dt;
		}

		#endregion

		#region 付款方式模块

		#region 付款方式子方法

		private void BindType(int iMemberID)
		{
			// Index 4 is left out because only AddPayType adds it for discounts, and a non-member
			// also loses indexes 1 and 10. Ordering by mpayindex decides which row comes first;
			// that row becomes the default type and the button named Btn1.
			string sql = "select mpayid,mpayname,mKeyChr,mKeyWord,mpayindex from PayTypeInfo WHERE (mpayindex <> 4) and (IsNull(FDeleted,0) <> -1)";
            if (iMemberID == 0)
                sql += " and (mpayindex <> 1) AND (mpayindex <> 10)";   //没有会员就过滤掉储值卡与积分兑换的付款方式
            sql += " order by mpayindex";
			dtPayInfo = DataHelperLocal.GetDataTable(sql);
            DataTable dt = DataHelperLocal.GetDataTable("select mDefaultPaymentType from Parameter_Pos");

			// One column per payment type, including types the loop below skips without a button.
			// Skipped columns stay 0.
			mKeyChr = new int[2, dtPayInfo.Rows.Count];

			// Rows of buttons = ceiling(types / 5). For example, 7 types give 2 rows, a splitter
			// at 5 + 2*55 = 115 and a window 60 pixels taller. The count includes types that get
			// no button.
			int nRow = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(dtPayInfo.Rows.Count) / Convert.ToDecimal(pays_count)));

			this.splitContainer1.SplitterDistance = 5 + nRow * 55;
			this.Height = this.Height + 5 + (nRow - 1) * 55;

			System.ComponentModel.ComponentResourceManager resources=new System.ComponentModel.ComponentResourceManager(typeof(frmSetBalance));

            for (int idx = 0; idx < dtPayInfo.Rows.Count; idx++)
			{
                DataRow dr = dtPayInfo.Rows[idx];
                int payID = CommFunc.ConvertDBNullToInt32(dr["mpayid"]);
                // Only these payment ids get a button and a hotkey, but every type still counts
                // toward the header size.
                if (payID != 0 && payID != 5 && payID != 8 && payID != 9 && payID != 13)
                {
                    continue;
                }
                KsButton btn = new KsButton();
				this.flowLayoutPanel1.Controls.Add(btn);
				btn.BackgroundImage = global::POS.Properties.Resources.Box_bg_on;
				btn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
				btn.Cursor = System.Windows.Forms.Cursors.Hand;
				btn.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
				btn.ForeColor = System.Drawing.Color.Green;
				btn.Margin = new System.Windows.Forms.Padding(2);
				// The name follows the row position, so names can have gaps. The "Btn1" lookups
				// and txtMoney_KeyDown rely on this naming.
				btn.Name = "Btn" + (idx + 1).ToString();
				btn.Size = new System.Drawing.Size(146, 51);
				btn.bDefaultPic = false;
				btn.ButtonText = CommFunc.ConvertDBNullToString(dr["mpayname"]) + "(" + CommFunc.ConvertDBNullToString(dr["mKeyChr"]) + ")";
				btn.Tag = CommFunc.ConvertDBNullToInt32(dr["mpayid"]);
				btn.Click += new System.EventHandler(this.PayTypeClick);

				mKeyChr[0, idx] = CommFunc.ConvertDBNullToInt32(dr["mpayid"].ToString());
				mKeyChr[1, idx] = CommFunc.ConvertDBNullToInt32(dr["mKeyWord"].ToString());

				// The first row becomes the default type only if its id passes the filter above.
				if (idx == 0)
				{
					lbType.Tag = CommFunc.ConvertDBNullToInt32(dr["mpayid"]);
					lbType.Text = CommFunc.ConvertDBNullToString(dr["mpayname"]);
				}
			}
            // Parameter_Pos must have a row. A default of 1 replaces the first type with payment
            // id 5 and a fixed label.
            int iPayType = CommFunc.ConvertDBNullToInt32(dt.Rows[0]["mDefaultPaymentType"]);
            if (iPayType == 1)
            {
                lbType.Tag= CommFunc.ConvertDBNullToInt32("5");
                lbType.Text= CommFunc.ConvertDBNullToString("银行卡");
            }

        }

        //切换付款方式
        private void PayTypeClick(object sender, EventArgs e)
		{
			// The label keeps the text before "(", which drops the hotkey suffix, and the tag
			// carries the payment id. With iFSelPayType 1, a non-zero amount and a non-cash type
			// (id above 0), choosing the type also adds the payment at once.
			string sText = (sender as KsButton).ButtonText;
			if (sText.Length > 0)
			{
				lbType.Tag = (sender as KsButton).Tag;
				lbType.Text = sText.Substring(0, sText.IndexOf('('));

				GetChangeAmt();
				txtSendKey.Focus();
				// A start beyond the text length places the caret after the last character.
				txtSendKey.SelectionStart = 100;
				if (CommFunc.ConvertDBNullToDecimal(txtSendKey.Text) != 0 && SysVar.iFSelPayType == 1 && CommFunc.ConvertDBNullToInt32(lbType.Tag) > 0)
				{
					AddBalance(); 
				}
			}
		}
		//寻找付款方式
		private Control FindControl(Control cParent, string sName)
		{
			// Searches the form's whole control tree by name and returns the first match, or null
			// when there is none.
			Control[] cfind = Controls.Find(sName, true);
			if (cfind.Length == 0)
				return null;

			return cfind[0];
		}

		#endregion

		#region 确定结算

		/// <summary>
		/// Runs on Enter with empty input. Because &amp;&amp; binds tighter than ||, any non-empty
		/// text goes to AddBalance, and so does empty text when both the input value and the
		/// payable amount are 0. Only in the remaining cases is the bill saved.
		/// </summary>
		public override void DoOK()
		{
			try
			{
				// Ignores the call while a save started here or in AddBalance is still marked as
				// in progress.
				if (bIsSendPay) return;
             
                //判断是否启动控件
				if (!cyKeyBoard1.Enabled) return;

                if (txtSendKey.Text.Length != 0 || CommFunc.ConvertDBNullToDouble(txtSendKey.Text) == 0 && CommFunc.ConvertDBNullToDouble(lblRealAmt.Text) == 0)
				{
					AddBalance();
					return;
				}
				bIsSendPay = true;
				A_SaveData();

			}
			finally
			{
				bIsSendPay = false;
			}
		}
		/// <summary>
		/// 保存付款，线下支付状态
		/// </summary>
		/// <param name="sPayID"></param>
		/// <param name="discountAmount"></param>
		private void AddPayType(int sPayID, decimal discountAmount)
		{
			// Splits a discount out of a settled mobile payment. The first row with FPayIndex
			// sPayID is lowered by discountAmount in both amounts, and a new index 4 row carries
			// the discount along with the terminal fields from SysVar. Example: 50 paid with a
			// discount of 5 leaves 45 on the original row and adds a row of 5. The second FPayFlag
			// assignment wins, so the new row is already settled and no settlement step picks it
			// up. Without an index 4 type, only a message is shown and nothing changes.
			DataTable dt = (DataTable)gridBalace.DataSource;
			DataRow[] ars = dt.Select("FPayIndex = "+ sPayID);
			if (ars.Length == 0) return;

			string sql = "SELECT mpayid,mpayindex, mpayname FROM PayTypeInfo WHERE (mpayindex = 4) and (IsNull(FDeleted,0) <> -1)";
			DataTable dtPay = DataHelperLocal.GetDataTable(sql);
			if (dtPay.Rows.Count == 0)
			{
				MessageBox.Show("没有卡券支付方式，卡券核销金额无法保存。");
			}
			else
			{
				DataRow dr_pay1 = ars[0];
				dr_pay1["POS_PayJe"] = CommFunc.ConvertDBNullToDecimal(dr_pay1["POS_PayJe"]) - discountAmount;
				dr_pay1["FPayAmount"] = CommFunc.ConvertDBNullToDecimal(dr_pay1["FPayAmount"]) - discountAmount;
				dr_pay1.BeginEdit();

				DataRow dr_Pay = dt.NewRow();
				dr_Pay["MInterID"] = dtMaster.Rows[0]["KInterID"];
				dr_Pay["POS_PayID"] = dtPay.Rows[0]["mpayid"];
				dr_Pay["FPayIndex"] = 4;
				dr_Pay["mpayname"] = dtPay.Rows[0]["mpayname"];
				dr_Pay["POS_PayJe"] = discountAmount;
				dr_Pay["FPayAmount"] = discountAmount;
				dr_Pay["POS_CardNo"] = "";
				dr_Pay["FCouSendID"] = 0;
				dr_Pay["FPayFlag"] = 0; //暂时不向服务器写入值。
				dr_Pay["POS_CardNo"] = "";
				dr_Pay["POS_CardType"] = SysVar.mPOS_CardType;
				dr_Pay["POS_Refno"] = SysVar.mPOS_Refno;
				dr_Pay["POS_Trace"] = SysVar.mPOS_Trace;
				dr_Pay["POS_POSID"] = SysVar.mPOS_POSID;
				dr_Pay["FIntegralConvert"] = 0;
				dr_Pay["FPayFlag"] = 1;
				dt.Rows.Add(dr_Pay);

			}
		}

		/// <summary>
		/// 正式开始付款动作
		/// </summary>
		private void A_SaveData()
		{
			// The first check opens the shift dialog. The second catches the cases where that
			// dialog did not actually start a shift.
			if (SysVar.iClassID == 0)
			{
				MessageBox.Show("当前用户未当班，请当班再进行结帐！");
				frmClassBegin frmClass = new frmClassBegin();
				if (frmClass.ShowDialog() != DialogResult.OK) return;
			}
			if (SysVar.iClassID == 0)
			{
				MessageBox.Show("当前用户未当班，请当班再进行结帐！");
				return;
			}
			// With hasPushToNc set to 1 the bill is never saved here; the server's shift status
			// only decides which message is shown before returning.
			if (SysVar.hasPushToNc == 1)
			{
				Model.TRLYResp classResp = TRLYService.GetPosClass(SysVar.iClassBillNo);
				if (classResp.code == 0)
				{
					Model.CoreCmsPosClass posClass = JsonConvert.DeserializeObject<Model.CoreCmsPosClass>(JsonConvert.SerializeObject(classResp.data));
					if (posClass.ncStatus == 1)
					{
						MessageBox.Show("服务端NC交班中，无法结帐");
					}
					else if (posClass.ncStatus == 2)
					{
						MessageBox.Show("服务端NC已经交班成功【" + posClass.invoiceNo + "】，请退出重新登录再结账");
					}
					else
					{
						MessageBox.Show("NC交班失败，无法继续下单。如果需要继续下单，请重试交班后选择手动交班。");
					}
				}
				else
				{
					MessageBox.Show("服务端班次查询异常" + classResp.msg);
				}
				return;
			}

			DataTable dt;
            //收款明细为空就不保存
            dt = (DataTable)gridBalace.DataSource;
            // POS_PayJe is the applied part of each row (capped by GetRealPay), so its sum must
            // reach the payable amount. An empty grid with a zero payable amount passes this check
            // and stops at the next one.
            decimal dPayAmount = CommFunc.ConvertDBNullToDecimal(dt.Compute("sum(POS_PayJe)", ""));
			if (dPayAmount < CommFunc.ConvertDBNullToDecimal(lblRealAmt.Text.ToString()))
			{
				MessageBox.Show("支付金额不足，无法结算!", "提示");
				return;
			}
			else if (gridBalace.RowCount == 0)
			{
				MessageBox.Show("请输入结算金额!", "提示");
				return;
			}


			//清空支付时记录的错误信息
			SysClass.SetPayResultNull();

			//开始更新付款明细几个对象

			SysFunction sysFunction = new SysFunction();

            #region 储值
            // Each settlement block below sums only rows with FPayFlag 0 and flags its rows once
            // settled. After a failed step returns, running A_SaveData again skips what already
            // succeeded.
            decimal dPayJeJf = 0;
			dt = (DataTable)gridBalace.DataSource;
            object objPayJeJf = dt.Compute("sum(POS_PayJe)", "FPayIndex = 10 and FPayFlag = 0");
            objPayJeJf = (objPayJeJf == null) ? 0 : objPayJeJf;
            objPayJeJf = (objPayJeJf == DBNull.Value) ? 0 : objPayJeJf;
            dPayJeJf = CommFunc.ConvertDBNullToDecimal(objPayJeJf);

			decimal dPayJeJfConv = 0;
            object objPayJeJfConv = dt.Compute("sum(FIntegralConvert)", "FPayIndex = 10 and FPayFlag = 0");
            objPayJeJfConv = (objPayJeJfConv == null) ? 0 : objPayJeJfConv;
            objPayJeJfConv = (objPayJeJfConv == DBNull.Value) ? 0 : objPayJeJfConv;
            dPayJeJfConv = CommFunc.ConvertDBNullToDecimal(objPayJeJfConv);

			//先计算积分兑换的金额。兑换金额会回存到服务器
			if (dPayJeJf != 0 || dPayJeJfConv != 0)
			{
				if (txtCardNo.Text == "")
				{
					MessageBox.Show("没有输入会员卡号,不能用积分兑换付款方式！", "提示：");
					txtSendKey.Focus(); return;
				}
				int iMemberID = CommFunc.ConvertDBNullToInt32(dtMaster.Rows[0]["mVIP_ID"]);
				// One remote call books both the amount paid with points and the points consumed.
				// A result of 0 stops settlement before anything else is charged.
				int iResult = sysFunction.SetMemberInt_Amt(iMemberID, txtCardNo.Text, dPayJeJf, dPayJeJfConv, CommFunc.ConvertDBNullToDecimal(lblRealAmt.Text),"");
				if (iResult == 0)
				{
					txtSendKey.Focus(); return;
				}
				A_SetPayFlag(10);
			}

			// Without a card number the tag becomes "0", so iVipID is 0 and SetMemberIntegral
			// later does nothing.
			if (txtCardNo.Text == "") txtCardNo.Tag = "0";
			int iVipID = CommFunc.ConvertDBNullToInt32(txtCardNo.Tag.ToString());

            decimal dPayJeCZK = 0;
			object objPayJeCZK = dt.Compute("sum(POS_PayJe)", "FPayIndex = 1 and FPayFlag = 0");
            objPayJeCZK = (objPayJeCZK == null) ? 0 : objPayJeCZK;
            objPayJeCZK = (objPayJeCZK == DBNull.Value) ? 0 : objPayJeCZK;
            dPayJeCZK = CommFunc.ConvertDBNullToDecimal(objPayJeCZK);
            if (dPayJeCZK != 0)
			{
				if (txtCardNo.Text == "")
				{
					MessageBox.Show("没有输入储值会员卡号,不能用储值卡付款方式！", "提示：");
					txtSendKey.Focus(); return;
				}
				SysMemberService sMemberService = new SysMemberService();
				// The member's password check must pass before the card is charged.
				if (!sMemberService.CheckMemberPassword(iVipID)) return;

				if (sPosBillNo == "")
					sPosBillNo = sysFunction.GetBillNo("POSDH", "Pr_PosK", "PBillNo");
                // Returns 0 on every failure path, including an insufficient balance.
                int iResult = SetVIPCardPay(txtCardNo.Text, CommFunc.ConvertDBNullToInt32(txtCardNo.Tag.ToString()), dPayJeCZK, sPosBillNo);
                if (iResult == 0)
                {
                    txtSendKey.Focus(); return;
                }
                A_SetPayFlag(1);
			}


            #endregion
            #region 微信扫码
            decimal dPayJeSMZF = 0;

            object objPayJeSMZF = dt.Compute("sum(POS_PayJe)", "FPayIndex = 9 and FPayFlag = 0");
			dPayJeSMZF = CommFunc.ConvertDBNullToDecimal(objPayJeSMZF);

            string sResult = "";
            // One timestamp (yyyyMMddHHmmss) is shared by every mobile payment step of this run.
            // SetMobilePay_PingAnBank stores it for order queries.
            string sendTime = DateTime.Now.ToString("yyyyMMddHHmmss");

            if (dPayJeSMZF > 0)
			{
				if (sPosBillNo == "")
				{
					sPosBillNo = sysFunction.GetBillNo("POSDH", "Pr_PosK", "PBillNo");
				}                
				decimal dDiscountAmount;
				// An empty result means the payment failed or was cancelled. A discount reported
				// by the provider is split into its own row by AddPayType after the rows are
				// flagged.
				sResult = SetMobilePay_PingAnBank(dPayJeSMZF, sPosBillNo, 9, out dDiscountAmount ,sendTime);
			
				if (sResult == "")
                {
                    MessageBox.Show("微信付款失败！请关闭当前页面重新发起支付", "提示：");
				    txtSendKey.Focus(); 
				    return;
                }
				A_SetPayFlag(9);
				if (dDiscountAmount > 0) AddPayType(9, dDiscountAmount);
			}
            #endregion
            #region 小程序付款

            decimal dPayJeSMJF = 0;
			// Same pattern for index 8: only unsettled rows are charged, under the shared bill
			// number and send time.
			object objPayJeSMJF = dt.Compute("sum(POS_PayJe)", "FPayIndex = 8 and FPayFlag = 0");
			dPayJeSMJF = CommFunc.ConvertDBNullToDecimal(objPayJeSMJF);

            if (dPayJeSMJF > 0)
			{   
                sResult = ""; 
                if (sPosBillNo == "")
				{
					sPosBillNo = sysFunction.GetBillNo("POSDH", "Pr_PosK", "PBillNo");
				}

				decimal dDiscountAmount;
				sResult = SetMobilePay_PingAnBank(dPayJeSMJF, sPosBillNo, 8, out dDiscountAmount,sendTime);
				
				if (sResult == "")
				{
					MessageBox.Show("移动支付失败！请关闭当前页面重新发起支付", "提示：");
                    txtSendKey.Focus(); 
                    return;
				}
				A_SetPayFlag(8);
				if (dDiscountAmount > 0) AddPayType(8, dDiscountAmount);
			}
            #endregion
            #region 统一付款
            decimal dPayJeTYF = 0; 
            // Same pattern for index 13.
            object objPayJeTYF = dt.Compute("sum(POS_PayJe)", "FPayIndex = 13 and FPayFlag = 0");
            dPayJeTYF = CommFunc.ConvertDBNullToDecimal(objPayJeTYF); 

            if (dPayJeTYF > 0)
            {
               sResult = "";
                if (sPosBillNo == "")
                {
                    sPosBillNo = sysFunction.GetBillNo("POSDH", "Pr_PosK", "PBillNo");
                }

				decimal dDiscountAmount;
                sResult = SetMobilePay_PingAnBank(dPayJeTYF, sPosBillNo, 13, out dDiscountAmount,sendTime);

				if (sResult == "")
				{
					MessageBox.Show("移动支付失败！！请关闭当前页面重新发起支付", "提示：");
					txtSendKey.Focus();
					return;
                }
                A_SetPayFlag(13);
				if (dDiscountAmount > 0) AddPayType(13, dDiscountAmount);
			}
            #endregion

            #region 保存

            //计算各个付款记录金额
			object oPayAmt = dt.Compute("sum(FPayAmount)", "");
			oPayAmt = (oPayAmt == null) ? 0 : oPayAmt;
            oPayAmt = (oPayAmt == DBNull.Value) ? 0 : oPayAmt;

			int iBatchID = CommFunc.ConvertDBNullToInt32(dtMaster.Rows[0]["FBatchID"]);
			//先获是流水号，由于付款最后才会执行，FBatchID已经不一样，扫码枪条码一般只用一次，也就不存在是否唯一性问题。
			int iMaxID = sysFunction.GetMaxID("Pr_PosK", "KInterID");
            // When no earlier step needed a bill number, getPosBillNo may reuse the original
            // bill's number for a return.
            if (sPosBillNo == "")
            {
                sPosBillNo = getPosBillNo(dtMaster.Rows[0],dtSlaver);
            }
            //更新购物券状态
            if (!A_SetCouponState(sPosBillNo))
			{
				MessageBox.Show("更新购物券失败！", "提示：");
				txtSendKey.Focus(); return;
			}
            //支付清余额支付
            decimal dGiveBackAmt = 0;
            // On success dGiveBackAmt holds what went into the member's change wallet, and that
            // amount lowers the change handed back.
            if (!setGiveBackAMT(sPosBillNo,ref dGiveBackAmt))
			{
				MessageBox.Show("更新零钱储值包失败！", "提示：");
				txtSendKey.Focus(); return;
			}
            #region 付款时应付金额更新并增加积分
			decimal dInt = 0;
			//计算一下应付金额，应付作清零支付判断之用。
			decimal dPayJeXJ = CommFunc.ConvertDBNullToDecimal(dt.Compute("sum(POS_PayJe)", "FPayIndex=0"));
			// Change = cash tendered - cash applied - wallet amount. Example: payable 87.6 paid
			// with 100 cash applies 87.6; with 0.4 moved to the wallet, the change is 100 - 87.6 -
			// 0.4 = 12.0.
			decimal dChangeAmount= CommFunc.ConvertDBNullToDecimal(dt.Compute("sum(FPayAmount)", "FPayIndex=0")) - dPayJeXJ - dGiveBackAmt;
			dtMaster.Rows[0]["KInterID"] = iMaxID;
			dtMaster.Rows[0]["PBillNo"] = sPosBillNo;
			dtMaster.Rows[0]["mClassID"] = SysVar.iClassID;
			dtMaster.Rows[0]["PPosDate"] = DateTime.Now.ToShortDateString();
			dtMaster.Rows[0]["PPosTime"] = DateTime.Now;
			dtMaster.Rows[0]["PStID"] = SysVar.iStockID;
			dtMaster.Rows[0]["mczyID"] = SysVar.iUserID;
            dtMaster.Rows[0]["PRealAmount"] = lblRealAmt.Text;
			dtMaster.Rows[0]["PDiscount"] = 1;
			dtMaster.Rows[0]["PDisAmount"] = txtDisAmount.Text;
			dtMaster.Rows[0]["PChangeAmount"] = dChangeAmount;  //找零金额
			dtMaster.Rows[0]["PPayAmount"] = oPayAmt;
			//如果本次交易会员卡不为空，则会员积分查找积分规则
			if (txtCardNo.Text != "")
			{
				//计算本次交易的积分
				string sql1 = "select * from storage where stid=" + SysVar.userStoreId.ToString();
				// The store row must exist, because its reward proportion decides how many points
				// an amount earns.
				DataTable dt1 = DataHelperLocal.GetDataTable(sql1);
				if (dt1.Rows[0]["posOrdersRewardProportion"] != DBNull.Value)
				{
					int posOrdersRewardProportion = Convert.ToInt32(dt1.Rows[0]["posOrdersRewardProportion"]);
					if (posOrdersRewardProportion > 0)
					{
						// Points earned = floor(payable / proportion); for example, 87.6 with a
						// proportion of 10 gives 8. A null or non-positive proportion leaves 0.
						dInt = (int)Math.Floor(Convert.ToDecimal(lblRealAmt.Text) / posOrdersRewardProportion);
					}
				}
				// Expected balance after this bill: the member's current points from SysVar.member
				// (0 when there is none) plus the points just earned.
				dtMaster.Rows[0]["pointBalance"] = (SysVar.member == null ? 0 : (decimal)SysVar.member.point) + dInt;  
			}
			dtMaster.Rows[0]["VIP_Integral"] = dInt;
			dtMaster.Rows[0]["FIntegralFlag"] = 0;
            // A positive payable amount clears FSourceInterID, so only a bill with a non-positive
            // payable amount keeps its link to a source bill.
            if (CommFunc.ConvertDBNullToDecimal(lblRealAmt.Text) > 0)
            {
                dtMaster.Rows[0]["FSourceInterID"] = 0;
            }
			// Reduction = gross - payable - discount. A_SetReduceAmount spreads it over the lines
			// below.
			decimal dReduceAmount = CommFunc.ConvertDBNullToDecimal(dtMaster.Rows[0]["pAmount"].ToString()) - CommFunc.ConvertDBNullToDecimal(dtMaster.Rows[0]["PRealAmount"].ToString()) - CommFunc.ConvertDBNullToDecimal(dtMaster.Rows[0]["PDisAmount"].ToString());
			dtMaster.Rows[0]["PReduceAmount"] = dReduceAmount;
            #endregion


			//循环把MInterID赋值
			DataSet ds = new DataSet();
            DataTable dt_master = new DataTable();
            // Lines and payments are stamped and reduced on copies, so those steps leave the
            // form's own tables unchanged. The names "1", "2" and "3" are the keys that htTalkName
            // maps to the target tables.
            dt_master = dtMaster.Copy();
			dt_master.TableName = "1";

			DataTable dt_sla = new DataTable();
            dt_sla = dtSlaver.Copy();
			dt_sla.TableName = "2";

			foreach (DataRow dr in dt_sla.Rows)
			{
				// Deleted rows cannot be read or written, so they are passed over.
				if (dr.RowState == DataRowState.Deleted)
				{
				}
				else
				{
					dr["MInterID"] = iMaxID;
					dr["mFEmItemID"] = dtMaster.Rows[0]["mywyID"];
				}
			}
			// Works on the copy, so the spread-out reduction is saved without touching dtSlaver.
			A_SetReduceAmount(dt_sla, dReduceAmount);

			DataTable dt_pay = new DataTable();
            dt_pay = ((DataTable)gridBalace.DataSource).Copy();
			dt_pay.TableName = "3";

            foreach (DataRow dr in dt_pay.Rows)
            {
                if (dr.RowState == DataRowState.Deleted)
                {
                }
                else
                {
                    dr["MInterID"] = iMaxID;

                    if (CommFunc.ConvertDBNullToInt32(dr["POS_PayID"]) == 9)
                    {
                        // sResult holds the result of the last mobile step that ran (13, else 8,
                        // else 9), and that value becomes the card number of rows with payment id
                        // 9.
                        dr["POS_CardNo"] = sResult.ToString();
                    }

                    //现金方式，开钱箱
                    if (CommFunc.ConvertDBNullToInt32(dr["POS_PayID"]) == 0)
                    {
                        // Any cash row asks the caller to open the cash drawer.
                        isOpenCashBox = true;
                    }

					//移动支付
					if (SysVar.mbPay_type == 10 && 
						(CommFunc.ConvertDBNullToInt32(dr["POS_PayID"]) == 8 || 
                        CommFunc.ConvertDBNullToInt32(dr["POS_PayID"]) == 9 || 
                        CommFunc.ConvertDBNullToInt32(dr["POS_PayID"]) == 13))
                    {
                        dr["POS_CardNo"] = sResult.ToString();     
                        dr["POS_Refno"] = sResult.ToString();      
                    }

                }
            }


			ds.Tables.Add(dt_master);
			ds.Tables.Add(dt_sla);
			ds.Tables.Add(dt_pay);
			Hashtable htTalkName = new Hashtable();
			htTalkName.Add("1", "select * from Pr_PosK");
			htTalkName.Add("2", "select * from Pr_PosMx");
			htTalkName.Add("3", "select * from Pr_PosPay");

			// An empty string means all three tables were saved.
			string sError = DataHelperLocal.SaveData(ds, htTalkName);
			if (sError == "")
			{
                SysClass sysClass = new SysClass();
				// The customer display shows the change.
				sysClass.SetLedShow(CommFunc.ConvertDBNullToDecimal(lblChangeAmt.Text).ToString("#0.00"), 4);

				#region 记录付款明细LOg

				SysVar.sGetPriceLog = SysVar.sGetPriceLog + ";单号：" + sPosBillNo;
				SysFunction.WriteWxPayLog(SysVar.sGetPriceLog, 0, 0, false);
				SysVar.sGetPriceLog = "";

				#endregion
				// Log entries of this batch get the new key and the bill number.
				SetUserLogID(iMaxID, iBatchID, sPosBillNo);

				//付款成功后，单据保存，然后处理积分 20220409
				SetMemberIntegral(iMaxID, dInt, iVipID, sPosBillNo, CommFunc.ConvertDBNullToDecimal(lblRealAmt.Text));
				// Closing is allowed again, and the OK result ends the dialog.
				bClosable = true;
				DialogResult = DialogResult.OK;
			}
			else
			{
				MessageBox.Show(sError, "错误：");
            }
            #endregion

        }

        //获取单号，退货单沿用原单号
        private string getPosBillNo(DataRow dr_master, DataTable dtPos)
        {
            // For a return, reuses the source bill's number when the header has FSourceInterID > 0
            // and some line has mFPOSType -1 and mFScEntryID > 0. The number is then the source
            // PBillNo + "Rt" + (bills already linked to that source + 1); for example, source
            // "A100" with one earlier return gives "A100Rt2". Otherwise, including when the source
            // bill is not found, FSourceInterID is cleared and a new number is drawn.
            DataRow[] ars = dtPos.Select("mFPOSType = -1 and mFScEntryID > 0");
            string sBillNo = "";
            int iSourceInterID = CommFunc.ConvertDBNullToInt32(dr_master["FSourceInterID"]);
            if (iSourceInterID > 0 && ars.Length != 0)
            {
                string sql = string.Format("SELECT KInterID,FSourceInterID FROM Pr_PosK where FSourceInterID ={0}", iSourceInterID);
                DataTable dtReturn = DataHelperLocal.GetDataTable(sql);
                sql = string.Format("SELECT KInterID,FSourceInterID,PBillNo + 'Rt' as FBillNo FROM Pr_PosK where KInterID ={0}", iSourceInterID);
                DataTable dtSource = DataHelperLocal.GetDataTable(sql);
                if (dtSource.Rows.Count > 0)
                {
                    sBillNo = CommFunc.ConvertDBNullToString(dtSource.Rows[0]["FBillNo"]) + (dtReturn.Rows.Count + 1).ToString();
                    return sBillNo;
                }
            }
            dr_master["FSourceInterID"] = 0;
            SysFunction sysFunction = new SysFunction();
            sBillNo = sysFunction.GetBillNo("POSDH", "Pr_PosK", "PBillNo");
            return sBillNo;
        }

        //更新操作日志的单号
        private void SetUserLogID(int iInterID, int sBatchID, string sBillNo)
        {
            try
            {
                // Sets the key on each log entry of the batch and prefixes its content with the
                // bill number. Errors are swallowed, so a logging problem does not reach the
                // caller.
                string sql = string.Format("Update t_UserLog set MInterID = {0},FContent = '单号'+'{2}'+ '['+ FContent+']' where FBatchID = {1}", iInterID, sBatchID, sBillNo.Replace("'", "''"));
                DataHelperLocal.ExecuteSQL(sql);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #endregion

        //新增付款方式
        private bool AddBalance()
		{
            // Adds one payment row from the input and the selected type. A_GetMobilePayCode runs
            // first: it replaces a scanned code of 18 or more characters with the remaining amount
            // and switches the type, so the text parsed next is always an amount. Returns true
            // when nothing more is needed or the bill was saved, and false when the row was
            // refused or money is still due.
            if (txtSendKey.Text.Length == 0) return false;

            A_GetMobilePayCode();

            DataTable dt = (DataTable)gridBalace.DataSource;

			decimal dRealPayAmount = 0;
			if (!decimal.TryParse(txtSendKey.Text, out dRealPayAmount))
			{
				MessageBox.Show("输入非法的金额！");
				return false;
			}
			// Zero is accepted only when nothing is payable.
			if (dRealPayAmount == 0 && CommFunc.ConvertDBNullToDecimal(lblRealAmt.Text) != 0)
			{
				MessageBox.Show("请输入一个支付金额！");
				return false;
			}

			GetChangeAmt();

			decimal dPayAmount = CommFunc.ConvertDBNullToDecimal(dt.Compute("sum(FPayAmount)", ""));
			decimal dRealAmount = CommFunc.ConvertDBNullToDecimal(lblRealAmt.Text);
			//当非现金时，输入的金额不能大于实收的金额。
			if (CommFunc.ConvertDBNullToInt32(lbType.Tag.ToString()) > 0)
			{
				if (CommFunc.ConvertDBNullToDecimal(txtSendKey.Text) > CommFunc.ConvertDBNullToDecimal(lblRealAmt.Text))
				{
					MessageBox.Show("支付的非现金不能大于实收！");
					if (dRealAmount > dPayAmount)
					{
						txtSendKey.Text = (dRealAmount - dPayAmount).ToString("#0.####");
                        txtSendKey.Focus();
                        txtSendKey.SelectAll();
					}
					return false;
				}
			}
			else //付款方式为现金时，如果该金额与实收的差大于或等于100，则不能输入
			{
				if (CommFunc.ConvertDBNullToDecimal(txtSendKey.Text) - CommFunc.ConvertDBNullToDecimal(lblRealAmt.Text) >= 100)
				{
					MessageBox.Show("找零金额不能大于100！");
					if (dRealAmount > dPayAmount)
					{
						txtSendKey.Text = (dRealAmount - dPayAmount).ToString("#0.####");
                        txtSendKey.Focus();
                        txtSendKey.SelectAll();
					}
					return false;
				}
			}

			//获取付款方式详细信息
			string sql = "SELECT mpayid, mpayindex, mpayzdm FROM PayTypeInfo WHERE (IsNull(FDeleted,0) <> -1) and mpayid =" + lbType.Tag?.ToString();
            DataTable dtPayType = DataHelperLocal.GetDataTable(sql);
            if (dtPayType.Rows.Count == 0)
			{
				MessageBox.Show("没此付款方式明细,请检查!", "提示");
				txtSendKey.SelectAll();
				txtSendKey.Focus();
				return false;
			}

			DataRow dr = dtPayType.Rows[0];
			decimal dConvertAmt = 0;

			// Index 10 replaces the input with the amount chosen in the conversion dialog. With
			// nothing chosen, it falls back to the Btn1 type and refills the payable amount.
			if (CommFunc.ConvertDBNullToInt32(dr["mpayindex"]) == 10)      //当选择会员积分时，弹出会员兑换框
			{
				dConvertAmt = GetMemberConvertAmt();
				
				if (dConvertAmt <= 0)
				{
					lbType.Tag = "0";
					string sText = (flowLayoutPanel1.Controls["Btn1"] as KsButton).ButtonText;
					lbType.Text = sText.Substring(0, sText.IndexOf('('));
					txtSendKey.Text = lblRealAmt.Text;
                    GetChangeAmt();
                    txtSendKey.SelectAll();
                    txtSendKey.Focus();
                    return false;
				}
				txtSendKey.Text = dConvertAmt.ToString();
				
			}
			// Stored-value payment needs a member on the bill.
			if (CommFunc.ConvertDBNullToInt32(dr["mpayindex"]) == 1)
			{
				int iMemberNo = CommFunc.ConvertDBNullToInt32(dtMaster.Rows[0]["mVIP_ID"]);
				if (iMemberNo == 0)
				{
					MessageBox.Show("没有选择会员卡，不能用储值卡支付！");
					return false;
				}
			}


			string sUnionPayInfo = "";
			//如果付款方式是银行卡，则启用银联接口
			if (CommFunc.ConvertDBNullToInt32(dr["mpayindex"]) == 2 && SysVar.IPComPort > 0 && SysVar.POSTypeID > 0)
			{
				// A card payment may not exceed what is still due.
				decimal dPayAmount_pay = GetRealPay(CommFunc.ConvertDBNullToDecimal(lblRealAmt.Text), CommFunc.ConvertDBNullToDecimal(txtSendKey.Text));
				if (CommFunc.ConvertDBNullToDecimal(txtSendKey.Text) > dPayAmount_pay)
				{
					MessageBox.Show("银行刷卡金额不能大于实付金额！");
					return false;
				}
				// Terminal type 1 refuses amounts below 1.
				if (SysFunction.ConvertToDecimal(txtSendKey.Text) * 100 < 100 && SysVar.POSTypeID == 1)
				{
					MessageBox.Show("银行刷卡金额必须大于1元！");
					return false;
				}
				if (SysVar.POSTypeID == 1)
				{
					frmSetBankCard sd = new frmSetBankCard(txtSendKey.Text);
					if (sd.ShowDialog() != DialogResult.OK)
					{
						return false;
					}
					sUnionPayInfo = sd.sUnitPayInfo.Trim();

				}
				else if (SysVar.POSTypeID == 2)
				{
					frmSetAllInPay sdAllIn = new frmSetAllInPay(txtSendKey.Text, "", "02");
					if (sdAllIn.ShowDialog() != DialogResult.OK)
					{
						return false;
					}

					sUnionPayInfo = sdAllIn.sUnitPayInfo.Trim();
				}
				else if (SysVar.POSTypeID == 3)
				{
					frmSetBankCardPF sd = new frmSetBankCardPF(txtSendKey.Text, "902", 0);
					if (sd.ShowDialog() != DialogResult.OK)
					{
						sd.Dispose();
						return false;
					}
					sUnionPayInfo = sd.sUnitPayInfo.Trim();
					sd.Dispose();
				}

				if (sUnionPayInfo.Trim().Length < 10)
				{
					MessageBox.Show("卡返回值有误！");

					return false;
				}

			}
			// Cleared so that a row of another type stores no coupon data.
			sCouponNumber = "";
			sCouSendID = 0;
			sCouponType = 0;
			
			//优惠券支付方式。网络版生成优惠券发放销售表的流水账。一个优惠劵只可以使用一次
			if (CommFunc.ConvertDBNullToInt32(dr["mpayindex"]) == 3 )
			{
				if (SysVar.bGetCouponID == 1 || SysVar.bGetCouponID == 2) //优惠券电子卡
				{
					decimal dCouponAmount = getCouponAmount(dRealPayAmount, CommFunc.ConvertDBNullToDecimal(lblRealAmt.Text));
					if (dCouponAmount ==  0)
					{
						MessageBox.Show("购物券支付失败！");
						return false;
					}
					//判断优惠券的额度。
					txtSendKey.Text = dCouponAmount.ToString();
				}
				else if (SysVar.bGetCouponID == 3)
				{
					//不能选择该支付方式
					MessageBox.Show("自动核销购物券状态下，不能选择该支付方式！");
					lbType.Tag = "0";
                    string sText = (flowLayoutPanel1.Controls["Btn1"] as KsButton).ButtonText;
					lbType.Text = sText.Substring(0, sText.IndexOf('('));
					return false;
				}
			}



			// Applied amount = min(input, payable - applied so far). Example: payable 100 with 60
			// applied and 50 tendered gives 40. The value is negative on a return bill.
			decimal dRealPay_new = GetRealPay(CommFunc.ConvertDBNullToDecimal(lblRealAmt.Text), CommFunc.ConvertDBNullToDecimal(txtSendKey.Text));

			// Negative amounts on indexes 8 and 9 are refused when a mobile payment mode is set
			// (mbPay_type > 0). Otherwise the owner window must grant the return right, so Owner
			// must be a frmMainWin.
			if ((CommFunc.ConvertDBNullToInt32(dr["mpayindex"]) == 8 || CommFunc.ConvertDBNullToInt32(dr["mpayindex"]) == 9) && dRealPay_new < 0)  //退款的情况
			{
				if (dRealPay_new < 0 && SysVar.mbPay_type > 0)
				{
					string sText = "错误：退货不能用[" + lbType.Text + "]的付款方式。";
					MessageBox.Show(sText);
					return false;
				}

				if ((Owner as frmMainWin).A_GetRsPos("FMcPayRtFlag", true, 0, true, true) == false) return false;
			}

			// Nothing is left to apply and rows exist, so no row is added.
			if (dRealPay_new == 0 && dt.Rows.Count > 0)
			{
				//付完了，不需要再付
				return true;
			}

			// POS_PayJe gets the applied amount and FPayAmount the tendered amount; on cash rows
			// the gap between them is the change.
			DataRow drPay = dt.NewRow();
			drPay["MInterID"] = dtMaster.Rows[0]["KInterID"];
			drPay["POS_PayID"] = CommFunc.ConvertDBNullToInt32(lbType.Tag);
			drPay["FPayIndex"] = CommFunc.ConvertDBNullToInt32(dr["mpayindex"]);
			drPay["mpayname"] = lbType.Text;
			drPay["POS_PayJe"] = dRealPay_new;
		    drPay["FPayAmount"] = CommFunc.ConvertDBNullToDecimal(txtSendKey.Text);
			drPay["POS_CardNo"] = sCouponNumber;
			drPay["FCouSendID"] = sCouSendID;
            drPay["FCouponType"] = sCouponType; //优惠券类型(1优惠、2抵用、3、-1退款)
            drPay["FPayFlag"] = 0;
            drPay["FGiveBackAMT"] = 0;
            drPay["FGiveBackFlag"] = 0;
			drPay["FVIP_SpareJeID"] = 0;
            // A terminal reply longer than 70 characters is read at fixed positions: the masked
            // card number from characters 4–13, the card type from 14, the reference from 24 and
            // the trace from 58. Each CJK character (U+4E00–U+9FBB) among characters 14–23
            // shortens the type by one and moves the later fields one position left.
            if (sUnionPayInfo != "" && sUnionPayInfo.Length > 70 &&(SysVar.POSTypeID == 1 || SysVar.POSTypeID == 2))
			{
				int dCnt = 0;
				char[] cData = sUnionPayInfo.ToCharArray();
				for (int i = 14; i < 24; i++)
				{
					if (cData[i] >= 0x4E00 && cData[i] <= 0x9FBB)
					{
						dCnt = dCnt + 1;
					}
				}

				drPay["POS_CardNo"] = sUnionPayInfo.Substring(4, 6) + "*********" + sUnionPayInfo.Substring(10, 4);
				drPay["POS_CardType"] = sUnionPayInfo.Substring(14, 10 - dCnt).Trim();
				drPay["POS_Refno"] = sUnionPayInfo.Substring(24 - dCnt, 12);
				drPay["POS_Trace"] = sUnionPayInfo.Substring(58 - dCnt, 6);
				drPay["POS_POSID"] = SysVar.POSID;
			}
			else if (sUnionPayInfo != "" && (SysVar.POSTypeID == 3 || SysVar.mbPay_type==8))
			{
				// For terminal type 3 or mode 8, the whole reply is kept as the reference.
				drPay["POS_Refno"] = sUnionPayInfo;
				drPay["POS_POSID"] = SysVar.POSID;
            }

            drPay["FIntegralConvert"] = dIntegralConvertAmt;//积分兑换
			int iMemberNo1 = CommFunc.ConvertDBNullToInt32(dtMaster.Rows[0]["mVIP_ID"]);
			// With the change wallet on, a member paying cash is offered the fractional part of
			// the change. Example: 100 tendered against 87.6 gives change of 12.4 and a fraction
			// of 0.4. The amount confirmed in the dialog is stored on the row.
			if (CommFunc.ConvertDBNullToInt32(dr["mpayindex"]) == 0 && iMemberNo1 > 0 && SysVar.iDepositFlag) //计算零钱余额
			{
				decimal dPayMoney = CommFunc.ConvertDBNullToDecimal(txtSendKey.Text);
				decimal dChangeAmt = dPayMoney - dRealPay_new;
				decimal dGiveBackAmt = dChangeAmt % 1;
				decimal dMGiveAmt = GetGiveBackAMT(dChangeAmt, dGiveBackAmt);
				if (dMGiveAmt > 0)
				{
					drPay["FGiveBackAMT"] = dMGiveAmt;
					drPay["FGiveBackFlag"] = 1;
				}
			}

			dt.Rows.Add(drPay);
			// The header's PPayAmount then holds the total tendered.
			decimal dPayTotal = CommFunc.ConvertDBNullToDecimal(dt.Compute("sum(FPayAmount)", ""));
			dtMaster.Rows[0]["PPayAmount"] = dPayTotal;
			//付款结束
            decimal dRealAmt = CommFunc.ConvertDBNullToDecimal(lblRealAmt.Text);

			// The check uses tendered amounts (FPayAmount). If they fall short, the remainder goes
			// back into the input, the type resets to Btn1's and the method waits for the next
			// payment. Otherwise the input is cleared and the bill is saved.
			if (dRealAmt > dPayTotal)
			{
				//还有未付金额
				txtSendKey.Text = (dRealAmt - dPayTotal).ToString("#0.####");
				txtSendKey.Focus();
				txtSendKey.SelectAll();
				lbType.Tag = "0";
				string sText = (flowLayoutPanel1.Controls["Btn1"] as KsButton).ButtonText;
				lbType.Text = sText.Substring(0, sText.IndexOf('('));

				GetChangeAmt();
				return false;
			}
			else
			{
				//关闭单据
				bIsSendPay = true;

				txtSendKey.Text = "";
				GetChangeAmt();
				A_SaveData();
			}
			return true;
		}

		/// <summary>
		/// 指定对象按设置值
		/// </summary>
		/// <param name="mChangeAmt"></param>
		/// <param name="dGiveBackAmt"></param>
		/// <returns></returns>
		private decimal GetGiveBackAMT(decimal mChangeAmt, decimal dGiveBackAmt)
		{
			// No fraction means no dialog, and a cancelled dialog also gives 0.
			if (dGiveBackAmt == 0) return 0;
			decimal xdGiveBackAmt = 0;
			frmGiveBackAMT frmGive = new frmGiveBackAMT(mChangeAmt, dGiveBackAmt);
			if (frmGive.ShowDialog() == DialogResult.OK)
			{
				xdGiveBackAmt = CommFunc.ConvertDBNullToDecimal(frmGive.lbl_mGiveBackAmt.Text);
			}
			return xdGiveBackAmt;

		}
		//获取优惠券抵扣金额
		private decimal getCouponAmount(decimal hAmount,decimal dBillAmount)
		{
			// Returns the coupon amount to apply, or 0 after any failure or exception. The coupon
			// fields are set only when a coupon is accepted. hAmount is the requested amount and
			// dBillAmount the payable amount.
			sCouponNumber = "";
			sCouSendID = 0;
			sCouponType = 0;

			try
			{
				// Makes one reconnect attempt when offline, because coupons need the remote
				// service.
				if (!SysVar.NetState)
				{
					RmoWebService.setRmo();
				}
				if (!SysVar.NetState)
				{
					MessageBox.Show("断网状态下无法使用购物券！");
					return 0;
				}

				frmInputKey frmInputKey = new frmInputKey();
				frmInputKey.lbFlag.Text = "请输入购物券编号：";
				if (frmInputKey.ShowDialog() != DialogResult.OK)
					return 0;
				string sSendKey = frmInputKey.txtSendKey.Text;

				//排除是否已经使用
				DataTable dt1 = (DataTable)gridBalace.DataSource;
				// A coupon number already in the grid is refused. Quotes are doubled for the row
				// filter.
				DataRow[] ars = dt1.Select("POS_CardNo='" + sSendKey.Replace("'", "''") + "'");
				if (ars.Length != 0)
				{
					string sText1 = "购物券编号[" + sSendKey + "]不能重复使用！";
					MessageBox.Show(sText1, "提示");
					return 0;
				}

				int iMemberID = CommFunc.ConvertDBNullToInt32(dtMaster.Rows[0]["mVIP_ID"]);
				decimal dPayAmt = CommFunc.ConvertDBNullToDecimal(lblAmount.Text);
				DataTable dtYHQ = RmoWebService.GetCouponWithdraw(iMemberID, sSendKey, dPayAmt, dBillAmount);
				if (dtYHQ == null)
				{
					MessageBox.Show("访问远程服务器出错！");
					return 0;
				}
				if (dtYHQ.Rows.Count == 0)
					return 0;
				decimal dFCouponLowAmount = CommFunc.ConvertDBNullToDecimal(dtYHQ.Rows[0]["FCouponLowAmount"]);
				decimal dFBillTLAmount = CommFunc.ConvertDBNullToDecimal(dtYHQ.Rows[0]["FBillTLAmount"]);
				// The payable amount must lie between the coupon's FCouponLowAmount and
				// FBillTLAmount, inclusive.
				if (dBillAmount < dFCouponLowAmount || dFBillTLAmount < dBillAmount)
				{
					string sText2 = "购物券编号[" + CommFunc.ConvertDBNullToString(dtYHQ.Rows[0]["FCouSendNo"]) + "]的单据金额必须在(" + dFCouponLowAmount.ToString("#.00") + "到" + dFBillTLAmount.ToString("#.00") + ")之间";
					MessageBox.Show(sText2, "提示");
					return 0;
				}
				int iCouSendID = CommFunc.ConvertDBNullToInt32(dtYHQ.Rows[0]["FCouSendID"]);
				string sql1 = string.Format("FCouSendID={0}", iCouSendID);
				DataRow[] ars1 = dt1.Select(sql1);
				// The same coupon entered under another number is caught by its send id.
				if (ars1.Length != 0)
				{
					string sText1 = "购物券编号[" + sSendKey + "]不能重复使用，请重新输入！";
					MessageBox.Show(sText1, "提示");
					return 0;
				}

				string sPassword = CommFunc.ConvertDBNullToString(dtYHQ.Rows[0]["FPassword"]);
				// A password is asked for only when the stored value is neither empty nor the
				// fixed constant. The input is encrypted with KSSecurity before it is compared.
				if (sPassword != "" && sPassword != "33T2WpK7pcFZPE+RTWRpJm==")
				{
					frmInputKey frmInputKey1 = new frmInputKey();
					frmInputKey1.lbFlag.Text = "请输入密码：";
					frmInputKey1.txtSendKey.PasswordChar = '*';
					if (frmInputKey1.ShowDialog() != DialogResult.OK)
						return 0;
					string sYWorld = KSSecurity.Security.Encrypt(frmInputKey1.txtSendKey.Text);
					if (sPassword != sYWorld)
					{
						MessageBox.Show("密码错误!");
						return 0;

					}
				}
				int iCouponType = CommFunc.ConvertDBNullToInt32(dtYHQ.Rows[0]["FCouponType"]); //优惠券类型为1是优惠。2为抵用

				// Caps the coupon by type: the actual amount of lines with the coupon's
				// FCouponType, minus coupon payments of that type already in the grid. Example:
				// type lines total 80 with 30 in coupons applied, so the cap is 50. A request of
				// 60 drops to 50, and a face value FAmount1 of 40 then gives 40.
				sql1 = string.Format("FCouponType = {0}", iCouponType);
				decimal dFmount = 0;
				object oFmount = dtSlaver.Compute("sum(mFActualAmount)", sql1);
				oFmount =(oFmount==null)?0:oFmount;
				oFmount= (oFmount == DBNull.Value) ? 0 : oFmount ;
				dFmount = CommFunc.ConvertDBNullToDecimal(oFmount);

				sql1 = string.Format("FPayIndex = 3 and FCouponType ={0}", iCouponType);
				decimal dFmount1 = 0;
				object oFmount1 = dt1.Compute("sum(POS_PayJe)", sql1);
				oFmount1 = (oFmount1 == null) ? 0 : oFmount1;
				oFmount1 = (oFmount1 == DBNull.Value) ? 0 : oFmount1;
				dFmount1 = CommFunc.ConvertDBNullToDecimal(oFmount1);
				decimal dFmount2 = dFmount - dFmount1;
				if (hAmount > dFmount2) hAmount = dFmount2;
				decimal dYHQAmount = 0;

				if (CommFunc.ConvertDBNullToDecimal(dtYHQ.Rows[0]["FAmount1"]) > hAmount)
				{
					dYHQAmount = hAmount;
				}
				else
				{
					dYHQAmount = CommFunc.ConvertDBNullToDecimal(dtYHQ.Rows[0]["FAmount1"]);
				}
				// Rejects the coupon when the lines of its type cannot absorb it.
				if (dFmount < dFmount1 + dYHQAmount)
				{
					string sText2 = "消费金额不符合购物券规则！";
					MessageBox.Show(sText2, "提示");
					return 0;
				}
				sCouponNumber = CommFunc.ConvertDBNullToString(dtYHQ.Rows[0]["FCouSendNo"]);
				sCouSendID = CommFunc.ConvertDBNullToInt32(dtYHQ.Rows[0]["FCouSendID"]);
				sCouponType = CommFunc.ConvertDBNullToInt32(dtYHQ.Rows[0]["FCouponType"]);
				if (CommFunc.ConvertDBNullToDecimal(dtYHQ.Rows[0]["FAmount1"]) > hAmount)
				{
					return hAmount;
				}
				else
				{
					return  CommFunc.ConvertDBNullToDecimal(dtYHQ.Rows[0]["FAmount1"]);
				}
			}
			catch
			{
				return 0;
			}

		}

		//购物券支付方式消费。网络版更新购物券发放表状态,作核销操作
		private bool A_SetCouponState_Mall(string sBillNo)
		{
            // Writes off the bill's coupon rows through the mall coupon service, sending the
            // form's sPosBillNo and the current amounts; success flags the index 3 rows. Returns
            // false outside mall mode, for a non-mall member or when offline, and true when there
            // is nothing to write off.
            if (SysVar.bGetCouponID != 3 || mMallMemberID == 0) return false;     //必须是购物券状态下，并且具备小程序的会员

            if (!SysVar.NetState)
			{
				RmoWebService.setRmo();
			}
			if (!SysVar.NetState)
			{
				MessageBox.Show("断网状态下无法使用购物券！");
				return false;
			}
			DataTable dt = (DataTable)gridBalace.DataSource;
			//拿到电子卷支付的记录
			DataRow[] ars = dt.Select("POS_CardNo <> '' and FPayIndex = 3");
			if (ars.Length == 0) return true;
			ArrayList alPayInfo = new ArrayList();
			foreach (DataRow dr in ars)
			{
				Hashtable htGetInfo = new Hashtable();
				htGetInfo["CouponID"] = CommFunc.ConvertDBNullToInt32(dr["FCouSendID"]);
				htGetInfo["CouponNo"] = CommFunc.ConvertDBNullToString(dr["POS_CardNo"]);
				htGetInfo["Amount"] = CommFunc.ConvertDBNullToDecimal(dr["POS_PayJe"]);
				htGetInfo["FTimestamp"] = CommFunc.ConvertDBNullToString(dr["POS_Refno"]);
				alPayInfo.Add(htGetInfo);
			}
			decimal dPayAmt = CommFunc.ConvertDBNullToDecimal(lblAmount.Text);
			decimal dRealAmt = CommFunc.ConvertDBNullToDecimal(lblRealAmt.Text);
			bool bIsOK = RmoWebService.SetCouponBudget(alPayInfo, mMallMemberID, sPosBillNo, dPayAmt, dRealAmt);
            if (bIsOK) A_SetPayFlag(3);
            return bIsOK;
		}


        /// <summary>
        /// 启动轮询并等待完成
        /// </summary>
        private void StartPollingAndWait()
        {
            // 重置状态
            isPaymentSuccessful = false;
            // Resets the shared state, starts the query loop on a background thread and blocks the
            // calling thread on the event until the loop ends, after at most 40 queries.
            isPollingCompleted = false;
            pollingCompletedEvent.Reset();
            pollingCount = 0;

            // 启动新线程执行轮询
            Thread pollingThread = new Thread(PerformPolling);
            pollingThread.IsBackground = true;
            pollingThread.Start();

            // 主线程等待轮询完成
            pollingCompletedEvent.WaitOne();
        }



        /// <summary>
        /// 实际的轮询逻辑（在单独线程中执行）
        /// </summary>
        private void PerformPolling()
        {
            // Queries the order until status 1 (paid, which sets isPaymentSuccessful), 4 or 9 ends
            // it, or 40 tries have passed. A response with a non-empty Code counts as not yet
            // known. Any exception also ends polling, and the finally block always signals so the
            // waiting thread resumes.
            try
            {
                while (pollingCount < MAX_POLLING_COUNT && !isPaymentSuccessful)
                {
                    pollingCount++;
                    PingAnBankService.PAResp response = PingAnBankService.QuerySingleOrder(sPosBillNo, _currentSendTime);

                    if (string.IsNullOrEmpty(response.Code))
                    {
                        // 根据订单状态判断支付结果
                        int orderStatus = response.Data.OrderStatus;
                        if (orderStatus == 1) // 支付成功
                        {
                            isPaymentSuccessful = true;
                            break;
                        }
                        if (orderStatus == 4) // 支付失败
                        {
                            break;
                        }
                        if (orderStatus == 9) // 支付撤销
                        {
                            break;
                        }
                    }

                    // Not reached after a final status, because those cases break out first.
                    Thread.Sleep(2000); // 等待2秒再查询
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // 轮询完成，设置标志位和事件信号
                isPollingCompleted = true;
                pollingCompletedEvent.Set(); // 通知主线程轮询完成
            }
        }

        #region 剩余方法

        /// <summary>
        /// Writes off coupons entered by number. Returns true when the grid has none and hands mall
        /// mode to A_SetCouponState_Mall; otherwise the remote service is needed. One batch updates
        /// each coupon only while its Fstatus is 0, then selects coupons sold today under this
        /// bill. At least one returned row counts as success, and any exception returns false.
        /// </summary>
        private bool A_SetCouponState(string sBillNo)
		{
			try
			{
				DataTable dt = (DataTable)gridBalace.DataSource;
				DataRow[] ars = dt.Select("POS_CardNo <> '' and FPayIndex = 3");
				if (ars.Length == 0) return true;

				if (SysVar.bGetCouponID == 3) return A_SetCouponState_Mall(sBillNo);

				if (!SysVar.NetState)
				{
					RmoWebService.setRmo();
				}
				if (!SysVar.NetState)
				{
					MessageBox.Show("断网状态下无法使用购物券！");
					return false;
				}

				string sBillNoSql = sBillNo.Replace("'", "''");
				string sSql = "";
				int iCouSendID = 0;
				foreach (DataRow dr in ars)
				{
					iCouSendID = CommFunc.ConvertDBNullToInt32(dr["FCouSendID"]);
					sSql += string.Format(" Update VIP_CouponSend set Fstatus = 1,Fsaletime = getdate(), FBillNo ='{0}' where FCouSendID ={1} and Fstatus = 0", sBillNoSql, iCouSendID);
				}
				sSql += string.Format("Select FCouSendID From VIP_CouponSend where Convert(varchar(10),Fsaletime,120) = Convert(varchar(10),getdate(),120) and FBillNo = '{0}'", sBillNoSql);
				DataTable dt1 = RmoWebService.GetPosDataTableBySql(sSql);
				if (dt1 == null)
				{
					MessageBox.Show("访问远程服务器出错！");
					return false;
				}
				if (dt1.Rows.Count > 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch
			{
				return false;
			}
		}


        /// <summary>
        /// Books the cash change chosen for the member's change wallet, returning true when the
        /// feature is off or no row uses it. The server record is checked first: the decrypted
        /// FAmountStr and mSpareJe must agree to one decimal place (floor of value × 10), and the
        /// balance must not be negative. For example, 12.34 and 12.30 both give 123 and pass, while
        /// 12.34 and 12.2 fail. On success the booked sum is returned through hGiveBackAmt.
        /// </summary>
        private bool setGiveBackAMT(String sBillNo, ref decimal hGiveBackAmt)
        {
            //零钱储值包
            if (!SysVar.iDepositFlag) return true;
            try
            {
                DataTable dt = (DataTable)gridBalace.DataSource;
                DataRow[] ars = dt.Select("(FGiveBackFlag = 1 and FGiveBackAMT > 0 and FPayIndex = 0)");  //支付找零的人民币，存在零钱包
                if (ars.Length == 0) return true;

                if (!SysVar.NetState)
                {
                    RmoWebService.setRmo();
                }
                if (!SysVar.NetState)
                {
                    MessageBox.Show("断网状态下无法使用零钱储值包！");
                    return false;
                }

                int iMemberId = CommFunc.ConvertDBNullToInt32(dtMaster.Rows[0]["mVIP_ID"]);
                string sSql = "";
                decimal dGiveBackAmt = 0;
                foreach (DataRow dr in ars)
                {
                    dGiveBackAmt += CommFunc.ConvertDBNullToDecimal(dr["FGiveBackAMT"]);
                }
                sSql = "select FAmountStr,mSpareJe from VIP_UserInfo where VIP_InterID=" + iMemberId.ToString();
                DataTable dt1 = RmoWebService.GetPosDataTableBySql(sSql);
                if (dt1 == null)
                {
                    MessageBox.Show("访问远程服务器出错！");
                    return false;
                }

                if (dt1.Rows.Count == 0)
                {
                    MessageBox.Show("服务器会员不存在!", "提示");
                    return false;
                }

                DataRow dr1 = dt1.Rows[0];
                decimal dYSAmt = KSSecurity.Security.DecryptToDecimal(CommFunc.ConvertDBNullToString(dr1["FAmountStr"]));
                decimal dYSAmt1 = Math.Floor(dYSAmt * 10);
                decimal dYSAmt2 = Math.Floor(CommFunc.ConvertDBNullToDecimal(dr1["mSpareJe"]) * 10);
                if (dYSAmt1 != dYSAmt2 || dYSAmt < 0)
                {
                    MessageBox.Show("会员信息异常，无法充值!", "提示");
                    return false;
                }

                // The wallet deposit gets its own number from the remote numbering series.
                string sBillNo_Ch = SysFunction.GetBillNo_Rmo("VIPDepositDH", "VIP_SpareJe", "FBillNo");

                decimal mDecMoney = dYSAmt + dGiveBackAmt;

                SysMemberService sysMember = new SysMemberService();
                if (sysMember.SetMemberSpareJe(iMemberId, 0, dGiveBackAmt, dGiveBackAmt, dYSAmt, sBillNo_Ch) == 0)
                {
                    MessageBox.Show("会员更新储值零钱包失败，可能是远程服务器无法连接!");
                    return false;
                }
                //返回更新了零钱包的金额
                hGiveBackAmt = dGiveBackAmt;
                return true;
            }
            catch
            {
                return false;
            }
        }


        #endregion

        //正式在付款，单笔付款时，按这个进行计算修正
        private decimal GetRealPay(decimal dRealAmt, decimal dRealPay)
		{
			// Returns the smaller of the tendered amount and the unpaid remainder (payable minus
			// all POS_PayJe). Example: payable 50 with 20 applied and 40 tendered gives 30.
			decimal dPay = dRealPay;
			DataTable dt = (DataTable)gridBalace.DataSource;
			decimal dRealAmt1 = dRealAmt - CommFunc.ConvertDBNullToDecimal(dt.Compute("sum(POS_PayJe)", ""));  //剩下的未付款额
			if (dRealAmt1 <= dRealPay)
			{
				dPay = dRealAmt1;
			}
			else
			{
				dPay = dRealPay;
			}
			return dPay;
		}

        #region 查找数据

        //会员卡支付储值卡消费(会员卡)问题
        private int SetVIPCardPay(string sCardNo, int iMemberID, decimal dAmount, string sBillNo)
		{
			// Charges the member's stored-value balance and returns the remote call's non-zero
			// result, or 0 on failure. Link types 3–5 read the balance through the member API and
			// reject non-positive amounts. Other link types query the member row, which must not
			// be frozen (CardState 0).
			int iResult = 0;
			try
			{
				string sql = "";
				DataSet ds = null;
				if (SysVar.mVIP_LinkType == 3 || SysVar.mVIP_LinkType == 4 || SysVar.mVIP_LinkType == 5 )
                {
                    if (dAmount <= 0)
                    {
                        MessageBox.Show("储值卡消费不能为负数", "提示");
                        return 0;
                    }
                    ds = RmoWebService.GetMemberBalance(iMemberID);
                }
				else
				{
					//会员状态cardstate: 1:冻结，0:正常
					sql = string.Format("SELECT VIP_InterID, mSpareJe,FAmountStr,FVIP_Type FROM dbo.VIP_UserInfo Where CardState = 0 and VIP_InterID ={0}", iMemberID);
					ds = RmoWebService.GetPosDataSetBySql(sql);
				}
				if (ds == null)
				{
					string sText = "储值卡号[" + sCardNo + "]不存在！";
					MessageBox.Show(sText, "提示");
					return 0;
				}
				DataTable dtVip = ds.Tables[0];
				// DecryptDt is given the FAmountStr and mSpareJe columns, and the balance is read
				// from mSpareJe afterwards.
				KSSecurity.Security.DecryptDt(dtVip, "FAmountStr", "mSpareJe");
				if (dtVip.Rows.Count == 0)
				{
					string sText = "储值卡号[" + sCardNo + "]不存在！";
					MessageBox.Show(sText, "提示");
					return 0;
				}

				DataRow dr = dtVip.Rows[0];
				decimal dSpareJe = 0;
				bool bResult = false;
				string sCode = "";
				decimal Amount = 0;
				decimal BALANCE = 0;
				string returnPara = "";
				// For member type 1 with a card reader, the balance comes from the physical card
				// rather than the database.
				if (SysVar.iCardReaderID > 0 && CommFunc.ConvertDBNullToInt32(dr["FVIP_Type"]) == 1)
				{
					bResult = CardInteface.mwrf32.ReadMemberCard(ref sCode, ref Amount, ref BALANCE, ref dSpareJe, ref returnPara);
					if (bResult == false)
					{
						MessageBox.Show(returnPara);
						txtSendKey.Focus();
						return 0;
					}
				}
				else
				{
					dSpareJe = CommFunc.ConvertDBNullToDecimal(dr["mSpareJe"]);
				}

				if (dSpareJe < dAmount)
				{
					string sText = "储值卡号[" + sCardNo + "]的余额不足！";
					MessageBox.Show(sText, "提示");
					return 0;
				}

				// The new balance is sent encrypted with the consumption record.
				decimal mDecMoney = dSpareJe - dAmount;
				string mStrMoney = KSSecurity.Security.Encrypt(mDecMoney.ToString());
				string sCartID = "13558662265825236521552";
				string sFName = this.FirstProduct;
				// The goods name is cut to 24 characters, and its quotes are doubled below.
				if (sFName.Length > 24) sFName = sFName.Substring(0, 24);
				// Builds the one-row consumption record as a SELECT of literals run locally, then
				// hands it to SetMemberConsume.
				sql = @"Select {0} as FUserID,{1} as FClassID,{2} as FStockID,{3} as FMemberID,{4} as FAmount,{5} as FRealAmount,
                      '{6}' as FAmountStr,0 as FQty,0 as FRealQty,0 as FBillAmount,0 as FPaymentID,0 as FGoodsID,'{12}' as FGoodsName,-1 as FDataType,
                    '{7}' as FBillNo,{8} as FLinkType,'{9}' as FIdentify,0 as FEntryID,{10} as FPosClassID,'{11}' as FQRCode,{13} as FPosItemID";
				sql = string.Format(sql, SysVar.iUserID, SysVar.iClassID, SysVar.iStockID, iMemberID, dAmount, dAmount
					, mStrMoney, sBillNo.Replace("'", "''"), SysVar.mVIP_LinkType, SysVar.sFIdentify, SysFunction.GetHeaQClassID(SysVar.iClassID),
					sCartID, sFName.Replace("'", "''"), SysVar.iClientPosID);

				DataSet dsCon = DataHelperLocal.GetDataSet(sql);

				//转网上付款流水 -1为小票种类退货
                SysMemberService memberService = new SysMemberService();
				iResult = memberService.SetMemberConsume(dsCon);
				//建立会员流水


				if (iResult == 0)
				{
					MessageBox.Show("会员卡消费失败，可能是远程服务器无法连接!");
					return 0;
				}
				else
				{
					// The card is written with a negative amount only after the remote charge has
					// succeeded.
					if (SysVar.iCardReaderID > 0 && CommFunc.ConvertDBNullToInt32(dr["FVIP_Type"]) == 1)
					{
 						decimal dTmpMoney = -dAmount;
						bResult = false;
						bResult = CardInteface.mwrf32.WriteMemberCard(sCardNo, ref Amount, ref dTmpMoney, ref returnPara, 2);
						if (bResult == false)
						{
							MessageBox.Show(returnPara);
							return 0;
						}
					}					
				}
				return iResult;
			}
			catch (Exception err)
			{
				// An exception returns iResult, which is 0 unless the remote charge had already
				// returned.
				MessageBox.Show(err.Message, "错误");
				return iResult;
			}
		}
			#endregion
		
		#region POS计算方法

		private void GetChangeAmt()
		{
			// Shows the change live; non-numeric input leaves the label unchanged. The typed
			// amount counts only for cash (tag 0). Change = cash rows + cash input + other rows -
			// payable, or 0.00 while the payable amount still covers it. Example: payable 87.6, no
			// rows and 100 cash typed gives 12.40.
			double d;
			if (!double.TryParse(txtSendKey.Text, out d)) return;

			//发送显示数据到指定端口。
			SysClass sysClass = new SysClass();
			// The customer display shows the typed amount.
			sysClass.SetLedShow(CommFunc.ConvertDBNullToDecimal(txtSendKey.Text).ToString("#0.00"), 2);
            
			decimal dChange = 0;
            
            if (CommFunc.ConvertDBNullToInt32(lbType.Tag) == 0)  //现金方式            
                dChange = CommFunc.ConvertDBNullToDecimal(txtSendKey.Text);

			DataTable dt = (DataTable)gridBalace.DataSource;

			object TotalXJ = dt.Compute("sum(FPayAmount)", "FPayIndex=0");
			object TotalExt = dt.Compute("sum(FPayAmount)", "FPayIndex<>0");
            decimal dPayAmount = CommFunc.ConvertDBNullToDecimal(lblRealAmt.Text);
            if (dPayAmount - CommFunc.ConvertDBNullToDecimal(TotalExt) >= CommFunc.ConvertDBNullToDecimal(TotalXJ) + dChange)
            {
                lblChangeAmt.Text = "0.00";
            }
            else
            {
                lblChangeAmt.Text = (CommFunc.ConvertDBNullToDecimal(TotalXJ) + dChange + CommFunc.ConvertDBNullToDecimal(TotalExt) - dPayAmount).ToString("#0.00##");
            }

		}
		#endregion

		#region 窗体事件

		private void frmSetBalance_KeyPress(object sender, KeyPressEventArgs e)
		{
            // Esc closes the form, but FormClosing can still cancel.
            if (e.KeyChar == 27)
            { Close(); }
            else
            {
            }

		}
        
        private void txtMoney_TextChanged(object sender, EventArgs e)
        {        
            // 每次文本框改变时重置计时器
            inputTimer.Stop();
            inputTimer.Start();
            lastInputText = txtSendKey.Text;
        }

        /// <summary>
        /// 输入框查找值事件
        /// </summary>
        private void txtMoney_TextChanged_bak(object sender, EventArgs e)
		{
			// Recalculates only for cash, for input shorter than 6 characters, and when the
			// Milliseconds component of the time since the previous change is above 100.
			DateTime dNow =  System.DateTime.Now;
			TimeSpan ts = dNow.Subtract(dLastTime);

			if (ts.Milliseconds > 100)
			{
				//解决扫码枪方式在点金额框回车，还可以改变找零金额。
				if (CommFunc.ConvertDBNullToInt32(lbType.Tag) == 0 && txtSendKey.Text.Length < 6)
					GetChangeAmt();
			}
			System.Diagnostics.Debug.WriteLine("ts.Milliseconds---" + ts.Milliseconds.ToString());
			dLastTime = dNow;


		}

		//只允许输入数字
		private void txtMoney_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Only digits, backspace (8), Enter (13), minus (45) and dot (46) pass. Minus is
			// allowed once and only at the start; the dot is allowed once.
			if (((e.KeyChar < 48 || e.KeyChar > 57) && !(e.KeyChar == 8 || e.KeyChar == 13 || e.KeyChar == 45)) && e.KeyChar != 46)
			{
				e.Handled = true;
			}
			if (e.KeyChar == 45 && ((sender as TextBox).SelectionStart != 0 || (sender as TextBox).Text.IndexOf("-") >= 0))
				e.Handled = true;
			if (e.KeyChar == 46 && (sender as TextBox).Text.IndexOf(".") >= 0)
				e.Handled = true;
		}

		private void frmSetBalance_Load(object sender, EventArgs e)
		{
			// The first line's name is passed to the payment dialogs and to the card consumption
			// record.
			FirstProduct = dtSlaver.Rows[0]["mFName"].ToString();
			// Style 3 recolours the form and the grid headers and hides the four note pictures.
			if (SysVar.sSysStyle == 3)
			{
				SysClass.SetFormColorType(this);
				DataGridViewCellStyle dcs = new DataGridViewCellStyle();
				dcs.ForeColor = Color.FromArgb(0,102,153);
				foreach (DataGridViewColumn dgvc in gridBalace.Columns)
				{
					dgvc.HeaderCell.Style = dcs;
				}
				gridBalace.EnableHeadersVisualStyles = false;
				picNumber10.Visible = false;
				picNumber20.Visible = false;
				picNumber50.Visible = false;
				picNumber100.Visible = false;
			}
		}
		#endregion

		#region 付款方式选择类

		//a.	取会员卡余额  自动抵消当次会员卡消费金额。  1表示储值卡
		//b.	作储值卡消费操作  
		//消费金额=订单合计余额
		private bool GetVip_PayType(string hMemberID)
		{
			// Offers stored-value payment when the form opens. It needs a card number and a
			// card-type-1 member whose balance exceeds the configured minimum mVIP_minJe. If the
			// usable balance exceeds the payable amount, the type is only preselected with the
			// payable amount in the input. Otherwise the cashier may pay the whole usable balance
			// now as a stored-value row. Example: usable 50 against payable 80; answering yes adds
			// 50 and leaves 30 due.
			if (txtCardNo.Text == "")
			{
				return false;
			}

			decimal dSpareJe = 0;
			string sql = string.Format(@"Declare @minJe Decimal(18,4) SELECT @minJe=IsNull(mVIP_minJe,0) FROM Parameter_Pos 
                SELECT VIP_UserInfo.VIP_InterID, VIP_Group.VIPCardLx, VIP_Group.VG_mc,VIP_UserInfo.CardNo, 
                VIP_UserInfo.mSpareJe - @minJe as FPayAmount FROM VIP_UserInfo INNER JOIN  VIP_Group 
                ON VIP_UserInfo.VIP_VGID = VIP_Group.VGItemID where (VIP_UserInfo.mSpareJe - @minJe > 0) 
                and (VIP_UserInfo.CardType=1) and (VIP_UserInfo.VIP_InterID ={0})", hMemberID);
			DataTable dt = DataHelperLocal.GetDataTable(sql);

			sql = "SELECT mpayid, mpayname FROM PayTypeInfo WHERE (mpayindex = 1) and (IsNull(FDeleted,0) <> -1)";
			DataTable dtPayType = DataHelperLocal.GetDataTable(sql);

			if (dt.Rows.Count == 0 || dtPayType.Rows.Count ==0)
			{
				return false;
			}

			DataRow dr = dt.Rows[0];
			DataRow drType = dtPayType.Rows[0];

			dSpareJe = 0;
			dSpareJe = CommFunc.ConvertDBNullToDecimal(dr["FPayAmount"]);
			//储值超过，则弹出储值付款
			if (dSpareJe > CommFunc.ConvertDBNullToDecimal(lblRealAmt.Text))
			{
				lbType.Tag = CommFunc.ConvertDBNullToInt32(drType["mpayid"]).ToString();
				lbType.Text = CommFunc.ConvertDBNullToString(drType["mpayname"]);
				txtSendKey.Text = lblRealAmt.Text;
				return true;
			}
			else
			{
				string sText = "该存储卡余额是[" + dSpareJe.ToString("#0.00") + "],确定要组合支付本单吗？";
				if (MessageBox.Show(sText, "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					lbType.Tag = CommFunc.ConvertDBNullToInt32(drType["mpayid"]).ToString();
					lbType.Text = CommFunc.ConvertDBNullToString(drType["mpayname"]);
					//把金额放到输入框
					txtSendKey.Text = CommFunc.ConvertDBNullToString(dr["FPayAmount"]);
					AddBalance();
					return true;
				}
				else
					return false;
			}
		}

		private bool A_SetPayTypeFrom(int mPayType)
		{
			// Preselects the type the caller asked for and fills in the payable amount. Indexes 8
			// and 9 share one query, so the first such type found is used, and these two add the
			// payment at once.
			if (mPayType ==0) return false;
			string sql = string.Format("SELECT mpayid, mpayname,mpayindex FROM PayTypeInfo WHERE (mpayindex = {0}) and (IsNull(FDeleted,0) <> -1)",mPayType);
            if (mPayType == 8 || mPayType == 9) sql = string.Format("SELECT mpayid, mpayname,mpayindex FROM PayTypeInfo WHERE (mpayindex = 8 or mpayindex = 9) and (IsNull(FDeleted,0) <> -1)", mPayType);
 
            DataTable dtPayType = DataHelperLocal.GetDataTable(sql);
			if(dtPayType.Rows.Count == 0) return false;
			DataRow drType = dtPayType.Rows[0];

			lbType.Tag = CommFunc.ConvertDBNullToInt32(drType["mpayid"]).ToString();
			lbType.Text = CommFunc.ConvertDBNullToString(drType["mpayname"]);
			txtSendKey.Text = lblRealAmt.Text;
			if (CommFunc.ConvertDBNullToInt32(drType["mpayindex"])== 8 || CommFunc.ConvertDBNullToInt32(drType["mpayindex"]) == 9 ) AddBalance();
			return true;
		}




		//获取抵现最高值类 
		//条件：（mSpareFs - FLowIntegral）/FIntegral的值取下限
		private bool GetVip_PayConvert(string hMemberID)
		{
			// Offers points conversion when the form opens, if the rebate flag is on. The largest
			// convertible amount is placed in the input under the index 10 type, and AddBalance
			// then opens the conversion dialog for the final amount.
			if (hMemberID == "" || !SysVar.bRebateCvtFlag)
			{
				return false;
			}

            string sql = string.Format(sql_convert, CommFunc.ConvertDBNullToDecimal(lblRealAmt.Text.ToString()), hMemberID);
            DataTable dt = DataHelperLocal.GetDataTable(sql);
			sql = "SELECT mpayid, mpayname FROM PayTypeInfo WHERE (mpayindex = 10) and (IsNull(FDeleted,0) <> -1)";
			DataTable dtPayInfo = DataHelperLocal.GetDataTable(sql);
			if (dt.Rows.Count == 0 || dtPayInfo.Rows.Count == 0)
			{
				return false;
			}

			DataRow dr = dt.Rows[0];
			DataRow drType = dtPayInfo.Rows[0];

			lbType.Tag = CommFunc.ConvertDBNullToInt32(drType["mpayid"]);
			lbType.Text = CommFunc.ConvertDBNullToString(drType["mpayname"]);
			txtSendKey.Text = CommFunc.ConvertDBNullToDecimal(dr["FThisConvertAmt"]).ToString("#0.00");
			AddBalance();
			return true;
		}

		//设置付款标记。成功之后才会标记
		private bool A_SetPayFlag(int iPayID)
        {
			//对于扫码枪付款方式，保存付款为实际交易的付款方式
			int iPayID1 = 0;
			// Marks the rows of one index as settled and copies the terminal data from SysVar.
			// When an 8 or 9 payment was actually made with the other of the two
			// (SysVar.mPOS_PayIndex), its rows are relabelled to the real type, so later filters
			// on the old index no longer find them. Any flagged row blocks closing.
			string sPayName = "";
			if ((iPayID == 8 || iPayID == 9 ) && (SysVar.mPOS_PayIndex == 8 || SysVar.mPOS_PayIndex == 9) && SysVar.mPOS_PayIndex != iPayID)
			{
				string sql = string.Format(("SELECT mpayid, mpayname FROM PayTypeInfo WHERE (mpayindex = {0}) and (IsNull(FDeleted,0) <> -1)"), SysVar.mPOS_PayIndex);
				DataTable dtpayType = DataHelperLocal.GetDataTable(sql);
				if (dtpayType.Rows.Count > 0)
				{
					iPayID1 = CommFunc.ConvertDBNullToInt32(dtpayType.Rows[0]["mpayid"]);
					sPayName = CommFunc.ConvertDBNullToString(dtpayType.Rows[0]["mpayname"]);
				}
			}
			DataTable dt = (DataTable)gridBalace.DataSource;
			foreach (DataRow drPay in dt.Rows)
			{
				if (CommFunc.ConvertDBNullToInt32(drPay["FPayIndex"]) == iPayID)
				{
					drPay["FPayFlag"] = 1;
					drPay["POS_Refno"] = SysVar.mPOS_Refno;
					drPay["POS_Trace"] = SysVar.mPOS_Trace;
					drPay["POS_POSID"] = SysVar.mPOS_POSID;
					drPay["POS_CardType"] = SysVar.mPOS_CardType;
					drPay["FVIP_SpareJeID"] = SysVar.mVIP_SpareJeID;
					if (iPayID1 > 0)
					{
						drPay["POS_PayID"] = iPayID1;
						drPay["FPayIndex"] = SysVar.mPOS_PayIndex;
						drPay["mpayname"] = sPayName;
					}
					bClosable = false;
				}
			}
			SysClass.SetPayResultNull();
			return true;
		}

		//删除付款方式－－清空支付明细的操作
		private bool A_RemovePayInfo()
		{
			//清空已付款方式	

			DataTable dt = (DataTable)gridBalace.DataSource;
			// Walks backwards so that removing a row does not shift rows still to be visited. Only
			// unsettled rows (FPayFlag 0) are removed; settled ones stay. The cast needs an int
			// cell, which BindBalance's CONVERT(int, 0) column provides.
			for (int i = gridBalace.Rows.Count; i > 0; i--)
			{
				if ((int)gridBalace.Rows[i - 1].Cells["FPayFlag"].Value == 0)
				{
					gridBalace.Rows.RemoveAt(gridBalace.Rows[i - 1].Index);
				}
			}
			// The remainder still due goes back into the input under the Btn1 type. Returns true
			// when nothing is due.
			object oPayAmt = dt.Compute("sum(FPayAmount)", "");
            oPayAmt = (oPayAmt == null) ? 0 : oPayAmt;
            oPayAmt = (oPayAmt == DBNull.Value) ? 0 : oPayAmt;

            dtMaster.Rows[0]["PPayAmount"] = CommFunc.ConvertDBNullToDecimal(oPayAmt);
			decimal dPayAmount = CommFunc.ConvertDBNullToDecimal(lblRealAmt.Text);
			if (dPayAmount > CommFunc.ConvertDBNullToDecimal(oPayAmt))
			{
				txtSendKey.Text = (dPayAmount - CommFunc.ConvertDBNullToDecimal(oPayAmt)).ToString("#0.####");
                txtSendKey.Focus();
                txtSendKey.SelectAll();
				lbType.Tag = "0";
				string sText = (flowLayoutPanel1.Controls["Btn1"] as KsButton).ButtonText;
				lbType.Text = sText.Substring(0, sText.IndexOf('('));

				GetChangeAmt();
				return false;
			}
			else
			{
				txtSendKey.Text = "";

				GetChangeAmt();
				return true;
			}
		}
		#endregion

		#region 积分转现类
		//获取抵现最高值类 。新增付款方式“积分兑换”的时候，调用这个方法计算
		//条件：（mSpareFs - FLowIntegral）/FIntegral的值取下限
		private decimal GetMemberConvertAmt()
		{
			// Opens the conversion dialog prefilled from sql_convert and returns the amount
			// chosen, or 0 when nothing is convertible or the dialog is cancelled. Points used =
			// amount / FAmount × FIntegral; for example, 35 / 5 × 100 = 700. The result is kept in
			// dIntegralConvertAmt for the next row.
			decimal dConvertAmt = 0;
			dIntegralConvertAmt = 0;
			int iMemberID = CommFunc.ConvertDBNullToInt32(dtMaster.Rows[0]["mVIP_ID"]);
			string sql = string.Format(sql_convert, CommFunc.ConvertDBNullToDecimal(lblRealAmt.Text.ToString()), iMemberID);
			DataTable dt = DataHelperLocal.GetDataTable(sql);
				//积分兑换
			if (dt.Rows.Count == 0)
			{
				MessageBox.Show("没有会员可兑换的积分!", "提示");
				return 0;
			}
			DataRow dr = dt.Rows[0];
			frmSelVipConvert frmConvert = new frmSelVipConvert();
			frmConvert.txtTotalConvertAmt.Text = CommFunc.ConvertDBNullToDecimal(dr["FTotalConvertAmt"]).ToString("#0.00");
			frmConvert.txtThisConvertAmt.Text = CommFunc.ConvertDBNullToDecimal(dr["FThisConvertAmt"]).ToString("#0.00");
			frmConvert.txtSendKey.Text = CommFunc.ConvertDBNullToDecimal(dr["FThisConvertAmt"]).ToString("#0.00");
			frmConvert.txtIMemberntegral.Text = CommFunc.ConvertDBNullToDecimal(dr["FMemberIntergral"]).ToString("#0.#");
			frmConvert.txtName.Text = CommFunc.ConvertDBNullToString(dr["UserName"]);
			frmConvert.txtAmount.Text = CommFunc.ConvertDBNullToDecimal(dr["FAmount"]).ToString("#0.00");

			if (frmConvert.ShowDialog() == DialogResult.OK)
			{
				dConvertAmt = CommFunc.ConvertDBNullToDecimal(frmConvert.txtSendKey.Text);
				dIntegralConvertAmt = dConvertAmt / CommFunc.ConvertDBNullToDecimal(dr["FAmount"]) * CommFunc.ConvertDBNullToDecimal(dr["FIntegral"]);
			}
			else
			{ 
			}
			frmConvert.Dispose();
			return dConvertAmt;
		}

		private decimal SumVIP_PileRule(int iMemberID, decimal dAmount)
		{
			// Rebuilds VIP_PileRule_Made with one row per bill line, numbered from 1, then runs
			// pr_GetVipPileRule for the member and returns its FIntegral. Errors inside the try
			// give 0, and once opened the connection is closed in every case.
			string sql = "Delete from VIP_PileRule_Made";
			DataHelperLocal.ExecuteSQL(sql);
			SqlConnection sqlCon = null;
			sql = "select * from VIP_PileRule_Made";
			DataTable dt = DataHelperLocal.GetDataTable(sql);
			decimal dIntegral = 0;
			int mInterID = 1;
			sqlCon = new SqlConnection(SysVar.sLocalCon);
			SqlDataAdapter da = new SqlDataAdapter();
			da.SelectCommand = new SqlCommand(sql, sqlCon);
			// The command builder supplies the insert command that da.Update uses.
			SqlCommandBuilder dcb = new SqlCommandBuilder(da);
			sqlCon.Open();
			da.Fill(dt);
			try
			{
				foreach (DataRow dr in dtSlaver.Rows)
				{
					DataRow drRow = dt.NewRow();
					drRow["mInterID"] = mInterID;
					drRow["mFitemID"] = CommFunc.ConvertDBNullToInt32(dr["mFitemID"]);
					drRow["mFPrice"] = CommFunc.ConvertDBNullToDecimal(dr["mFPrice"]);
					drRow["mFActualPrice"] = CommFunc.ConvertDBNullToDecimal(dr["mFActualPrice"]);
					drRow["mFActualAmount"] = CommFunc.ConvertDBNullToDecimal(dr["mFActualAmount"]);
					drRow["mFQty"] = CommFunc.ConvertDBNullToDecimal(dr["mFQty"]);
					drRow["PileRule"] = 0;
					drRow["FLb_ID"] = CommFunc.ConvertDBNullToInt32(dr["mlb_ID"]);
					mInterID += 1;
					dt.Rows.Add(drRow);
				}
				da.Update(dt);
				dt.AcceptChanges();

				sql = string.Format("Exec pr_GetVipPileRule {0}", iMemberID);
				DataTable dtIntegral = DataHelperLocal.GetDataTable(sql);
				if (dtIntegral.Rows.Count > 0)
				{
					DataRow dr = dtIntegral.Rows[0];
					dIntegral = CommFunc.ConvertDBNullToDecimal(dr["FIntegral"].ToString());
				}
			}
			catch
			{
			}
			finally
			{
				sqlCon.Close();
			}
			return dIntegral;
		}
		#endregion

		private void picNumber10_Click(object sender, EventArgs e)
		{
        }

        private void frmSetBalance_KeyDown(object sender, KeyEventArgs e)
        {
            // Esc also closes from KeyDown, because KeyPreview sends keys to the form first.
            if (e.KeyValue == 27) Close();
        }
        //退出时提示
        private void frmSetBalance_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Once a payment is settled, the dialog cannot be closed until the bill is finished.
            if (!bClosable)
            {
                MessageBox.Show("结算单已执行，不能退出，请继续支付！");
                txtSendKey.Focus();
                e.Cancel = true;
            }
        }

        //清空支付明细
        private void tsm_ClearPay_Click(object sender, EventArgs e)
        {
            A_RemovePayInfo();
        }

        #region 付款方式控件

        //获取付款码
        private string A_GetMobilePayCode()
		{
			// Treats input of 18 or more characters as a payment code. A code starting with "28"
			// selects index 8, "10" to "15" select index 9, and anything else selects index 13.
			// The input then becomes the remainder due (payable minus tendered). If the wanted
			// type is missing from dtPayInfo, the method returns "" with sPayCode still set; a
			// "28" or "10"–"15" code does not fall back to index 13.
			sPayCode = "";
			if (txtSendKey.Text.Trim().Length < 18) return "";

			DataTable dt = (DataTable)gridBalace.DataSource;
			decimal dPayAmt = CommFunc.ConvertDBNullToDecimal((dt.Compute("sum(FPayAmount)", "")));
			decimal dRealPayAmount = CommFunc.ConvertDBNullToDecimal(lblRealAmt.Text) - dPayAmt;
			sPayCode = txtSendKey.Text.Trim();
			string sN1 = sPayCode.Substring(0, 2); 
			if (sN1 == "28")
			{
				//自动替换成微信支付
				DataRow[] ds = dtPayInfo.Select("mpayindex = 8");
				if (ds.Length != 0)
				{
					DataRow dr = ds[0];
					lbType.Tag = CommFunc.ConvertDBNullToInt32(dr["mpayid"]);
					lbType.Text = CommFunc.ConvertDBNullToString(dr["mpayname"]);
					txtSendKey.Text = dRealPayAmount.ToString();
					return sPayCode;
				}
			}
			else if (sN1 == "10" || sN1 == "11" || sN1 == "12" || sN1=="13" || sN1=="14" || sN1=="15")
			{
				//自动替换成支付宝支付
				DataRow[] ds = dtPayInfo.Select("mpayindex = 9");
				if (ds.Length != 0)
				{
					DataRow dr = ds[0];
					lbType.Tag = CommFunc.ConvertDBNullToInt32(dr["mpayid"]);
					lbType.Text = CommFunc.ConvertDBNullToString(dr["mpayname"]);
					txtSendKey.Text = dRealPayAmount.ToString();
					return sPayCode;
				}
			}
			//统一付款
            else
            {
                DataRow[] ds1 = dtPayInfo.Select("mpayindex = 13");
                if (ds1.Length != 0)
                {
                    DataRow dr = ds1[0];
                    lbType.Tag = CommFunc.ConvertDBNullToInt32(dr["mpayid"]);
                    lbType.Text = CommFunc.ConvertDBNullToString(dr["mpayname"]);
                    txtSendKey.Text = dRealPayAmount.ToString();
                    return sPayCode;
                }
            }
			return "";
		}

		#endregion

        #region 一些子方法

        //设置会员积分
        private void SetMemberIntegral(int KinterID, decimal dIntegral, int iMemberID, string hBillNo, decimal hBillAmount)
		{

			// Books the bill's points. When online with iFIntegralFlag 1, a remote deposit record
			// is sent and the header is marked FIntegralFlag 1; a failed remote call returns with
			// the flag still 0. Otherwise the local member row gets this bill's points plus those
			// of earlier unsent bills (FIntegralFlag 0, K_Upbz 0). Errors are only shown.
			if (Convert.ToInt32(iMemberID) == 0) return;
			string sql = "";
			try
			{
				bool bResult = false;
				if (SysVar.NetState && SysVar.iFIntegralFlag == 1)
				{
					string sSql = @"Select {0} as FUserID,{1} as FClassID,{2} as FStockID,{3} as FMemberID,{4} as FAmount,{5} as FRealAmount,'' as FAmountStr,0 as FQty,0 as FRealQty,{10} as FBillAmount,0 as FPaymentID,0 as FGoodsID,0 as FDataType,'{6}' as FBillNo,{7} as FLinkType,'{8}' as FIdentify,{9} as FPosClassID,{4} as FIntegral";
					sSql = string.Format(sSql, SysVar.iUserID, SysVar.iClassID, SysVar.iStockID, iMemberID, dIntegral, dIntegral,
						hBillNo.Replace("'", "''"), SysVar.mVIP_LinkType, SysVar.sFIdentify, SysFunction.GetHeaQClassID(SysVar.iClassID), hBillAmount);
					DataSet ds = DataHelperLocal.GetDataSet(sSql);
					SysMemberService ms = new SysMemberService();
					if (ms.SetMemberDeposit(ds) == 0) return;
					sql = string.Format("Update Pr_PosK Set FIntegralFlag = 1 where KInterID = {0}", KinterID);
					DataHelperLocal.ExecuteSQL(sql);
					bResult = true;
				}

				if (!bResult)
				{
					sql = string.Format(@"Declare @FMemberID int
                        Declare @FUnSendInt int  Declare @FThisInt int  set @FMemberID = {1}  Set @FThisInt = {0}
                        Select @FUnSendInt = Sum(VIP_Integral) from Pr_PosK where FIntegralFlag = 0 and mVIP_ID = @FMemberID
                        and K_Upbz = 0 and KInterID <> {2} Update VIP_UserInfo set mSpareFs = mSpareFs + IsNull(@FUnSendInt,0) + @FThisInt 
                        where VIP_InterID = @FMemberID", dIntegral, iMemberID, KinterID);
					DataHelperLocal.ExecuteSQL(sql);
				}


			}
			catch (Exception err)
			{
				MessageBox.Show("会员积分更新失败！" + err.Message, "提示：");
			}
		}

        //移动支付
        private string SetMobilePay(decimal Amount, string sBillNo, int iPayType, out decimal discountAmount)
		{
            // Picks the payment dialog by SysVar.mbPay_type and returns its transaction id, or ""
            // when cancelled. Mode 0 shows nothing and returns "00". Only modes 5 and 9 report a
            // discount, and mode 8 returns the terminal's trimmed reply whatever the dialog
            // result.
            discountAmount = 0;
            string sResult = "";
			switch (SysVar.mbPay_type)
			{
                case 0:
					{
						sResult = "00";
						SysVar.mPOS_PayIndex = iPayType;
					}
					break;
				case 1:  //微信付款模式
					{
						WxPay.frmMicroPay microPay = new WxPay.frmMicroPay(FirstProduct, Amount.ToString());
						microPay.ShowDialog();
                        if (microPay.DialogResult == DialogResult.OK)
                        {
                            sResult = microPay.TransactionID;
                        }
                    }
					break;
                case 2:
                case 4:
                case 6:
                case 7:
                    {
                        MobilePay.frmMobilePay payForm = new MobilePay.frmMobilePay(FirstProduct, Amount.ToString(), sBillNo, iPayType, sPayCode, dtSlaver);
                        payForm.ShowDialog();
                        if (payForm.DialogResult == DialogResult.OK)
                        {
                            sResult = payForm.Result.Wosai_No;
                        }
                    }
                    break;
				case 3:
                    {
                        MobilePay.frmMobilePay_AllInPay allInPay = new MobilePay.frmMobilePay_AllInPay(FirstProduct, Amount.ToString(), sBillNo, iPayType);
						allInPay.ShowDialog();
                        if (allInPay.DialogResult == DialogResult.OK)
                        {
                            sResult = allInPay.TransactionID;
                        }
					}
					break;
				case 5:
				case 9:
					{
						MobilePay.frmMobilePay mbepay = new MobilePay.frmMobilePay(FirstProduct, Amount.ToString(), sBillNo, iPayType,sPayCode,dtSlaver);
						mbepay.ShowDialog();
						if (mbepay.DialogResult == DialogResult.OK)
						{
							sResult = mbepay.TransactionID;
							discountAmount = mbepay.DiscountAmount;
						}
					}
					break;
                case 8:
                    {
						frmSetBankCardPF sd = new frmSetBankCardPF(Amount.ToString(), "905",iPayType);
						if (sd.ShowDialog() != DialogResult.OK)
						{
							sd.Dispose();
						}
						sResult = sd.sUnitPayInfo.Trim();
						sd.Dispose();
					}
					break;
			}
			return sResult;
		}

        //移动支付（含银行接口支付）
        private string SetMobilePay_PingAnBank(decimal Amount, string sBillNo, int iPayType, out decimal discountAmount, string sendTime = "")
        {
            // Same dispatch as SetMobilePay, plus mode 10 for the bank service. sendTime is stored
            // first so that a later order query matches this payment.
            _currentSendTime = sendTime;
            discountAmount = 0;
            string sResult = "";
            switch (SysVar.mbPay_type)
            {
                case 0:
                    {
                        sResult = "00";
                        SysVar.mPOS_PayIndex = iPayType;
                    }
                    break;
                case 1:  //微信付款模式
                    {
                        WxPay.frmMicroPay microPay = new WxPay.frmMicroPay(FirstProduct, Amount.ToString());
                        microPay.ShowDialog();
                        if (microPay.DialogResult == DialogResult.OK)
                        {
                            sResult = microPay.TransactionID;
                        }
                    }
                    break;
                case 2:
                case 4:
                case 6:
                case 7:
                    {
                        MobilePay.frmMobilePay payForm = new MobilePay.frmMobilePay(FirstProduct, Amount.ToString(), sBillNo, iPayType, sPayCode, dtSlaver);
                        payForm.ShowDialog();
                        if (payForm.DialogResult == DialogResult.OK)
                        {
                            sResult = payForm.Result.Wosai_No;
                        }
                    }
                    break;
                case 3:
                    {
                        MobilePay.frmMobilePay_AllInPay allInPay = new MobilePay.frmMobilePay_AllInPay(FirstProduct, Amount.ToString(), sBillNo, iPayType);
                        allInPay.ShowDialog();
                        if (allInPay.DialogResult == DialogResult.OK)
                        {
                            sResult = allInPay.TransactionID;
                        }
                    }
                    break;
                case 5:
                case 9:
                    {
                        MobilePay.frmMobilePay mbepay = new MobilePay.frmMobilePay(FirstProduct, Amount.ToString(), sBillNo, iPayType, sPayCode, dtSlaver);
                        mbepay.ShowDialog();
                        if (mbepay.DialogResult == DialogResult.OK)
                        {
                            sResult = mbepay.TransactionID;
                            discountAmount = mbepay.DiscountAmount;
                        }
                    }
                    break;
                case 8:
                    {
                        frmSetBankCardPF sd = new frmSetBankCardPF(Amount.ToString(), "905", iPayType);
                        if (sd.ShowDialog() != DialogResult.OK)
                        {
                            sd.Dispose();
                        }
                        sResult = sd.sUnitPayInfo.Trim();
                        sd.Dispose();
                    }
                    break;
                case 10:
                    {
                        // The waiting form is shown modelessly during the blocking call and
                        // disposed when the using block ends.
                        using (frm_flash frm_l = new frm_flash("用户支付中，请稍后"))
                        {
                            frm_l.Show();
                            SysVar.mPOS_PayIndex = iPayType;
                            sResult = PingAnPay(sPayCode, Amount, "", sBillNo, sendTime);
                        }
                    }
                    break;
            }
            return sResult;
        }

		public String PingAnPay(String AuthCode, decimal amount, String payCode, String pBillNo, String sendTime)
		{
			// Returns the bank order number on success, or "" otherwise. A non-empty response Code
			// is shown to the cashier; Code "1" then opens the query dialog, which decides by its
			// order status (1 means paid). With an empty Code, statuses 0, 2 and 3 open the same
			// dialog, status 1 returns BankOrderNo at once, and any other status fails. The field
			// sPayCode is what gets sent as the code.
			string result = "";

			PingAnBankService.PAResp response =PingAnBankService.Pay(sPayCode, amount, "", pBillNo, sendTime);
			//要做判断支付状态
			if (!string.IsNullOrEmpty(response.Code))
			{
				MessageBox.Show(response.Message);
				if (response.Code == "1")
				{
					MobilePay.frmMobilePay_PA freToneFrmMobilePay = new MobilePay.frmMobilePay_PA(amount.ToString(), pBillNo, sendTime);

					if (freToneFrmMobilePay.ShowDialog() == DialogResult.OK)//支付完成OK回调结果
					{
						int orderStatus = freToneFrmMobilePay.orderStatus;//支付结果success:1,fial:4,cancel:9
						if (orderStatus == 1)
						{
							return freToneFrmMobilePay.bankOrderNo;
						}
						else
						{
							return "";
						}
					}
				}
				return result;
			}

			result = response.Data.BankOrderNo;
			int iOrderStatus = response.Data.OrderStatus;
			if (iOrderStatus == 0 || iOrderStatus == 2 || iOrderStatus == 3)
			{
				MobilePay.frmMobilePay_PA frmPayQuery = new MobilePay.frmMobilePay_PA(amount.ToString(), pBillNo, sendTime);
				if (frmPayQuery.ShowDialog() == DialogResult.OK)
				{
					int orderStatus = frmPayQuery.orderStatus;
					if (orderStatus == 1)
					{
						return frmPayQuery.bankOrderNo;
					}
					else
					{
						return "";
					}
				}
				else
				{
					return "";
				}
			}
			else if (iOrderStatus == 1)
			{
				return result;
			}
			else
			{
				return "";
			}

		}

        public String PingAnPay_bak(String AuthCode, decimal amount, String payCode, String pBillNo, String sendTime)
		{
			// Works like PingAnPay, but for pending statuses it waits on StartPollingAndWait and
			// returns the first response's BankOrderNo when polling sees status 1.
			string result = "";

            PingAnBankService.PAResp response = PingAnBankService.Pay(sPayCode, amount, "", pBillNo, sendTime);
			//要做判断支付状态
			if (!string.IsNullOrEmpty(response.Code))
			{
				MessageBox.Show(response.Message);
				if (response.Code == "1")
				{
					MobilePay.frmMobilePay_PA freToneFrmMobilePay = new MobilePay.frmMobilePay_PA(amount.ToString(), pBillNo,sendTime);

					if (freToneFrmMobilePay.ShowDialog() == DialogResult.OK)//支付完成OK回调结果
					{
						int orderStatus = freToneFrmMobilePay.orderStatus;//支付结果success:1,fial:4,cancel:9
						if (orderStatus == 1)
						{
							return freToneFrmMobilePay.bankOrderNo;
						}
						else
						{
							return "";
						}
					}
				}
				return result;
			}

			result = response.Data.BankOrderNo;
			int iOrderStatus = response.Data.OrderStatus;
			if (iOrderStatus == 0 || iOrderStatus == 2 || iOrderStatus == 3)
			{
                StartPollingAndWait();
                if (isPaymentSuccessful)
                {
                    return result;
                }
                else
                {
                    return "";
                }
                
            }
            else if (iOrderStatus == 1)
            {
                return result;
            }
            else
            {
                return "";
            }

        }

        #endregion


        //计算实收金额
        private void A_SetReduceAmount(DataTable dt, decimal hReduceAmt)
		{
			// Spreads the reduction over lines with a positive actual amount in proportion to
			// mFAmount / PAmount, rounding each share with GetRealAmountRow; with iFReduceType 1
			// the actual amount is lowered as well. Whatever rounding leaves over goes to the last
			// row, or to the first when the last has no actual amount. Example: 0.10 over three
			// lines of 10 in a bill of 30; if each share rounds to 0.03, the last row gets 0.04.
			if (hReduceAmt == 0) return;
			SysFunction sysFunction = new SysFunction();

			//将hReduceAmt在商品行中分摊
			decimal dReduceAmt = hReduceAmt;
			decimal dPAmount = CommFunc.ConvertDBNullToDecimal(dtMaster.Rows[0]["PAmount"]);

			decimal dArtPosAmt = 0;
			decimal dThisAmt = 0;
			decimal dThisReduceAfter = 0;
			foreach (DataRow dr in dt.Rows)
			{
				if (dr.RowState == DataRowState.Deleted)
					continue;
				if (CommFunc.ConvertDBNullToDecimal(dr["mFActualAmount"]) > 0 && dPAmount != 0)
				{
					dThisAmt = CommFunc.ConvertDBNullToDecimal(dr["mFAmount"]);
					dReduceAmt = sysFunction.GetRealAmountRow(dThisAmt / dPAmount * hReduceAmt);
					dArtPosAmt += dReduceAmt;
					dThisReduceAfter = dReduceAmt + (CommFunc.ConvertDBNullToDecimal(dr["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(dr["mFActualAmount"]));
					if (SysVar.iFReduceType == 1)//转账模式
						dr["mFActualAmount"] = dThisAmt - dThisReduceAfter;
					dr["mFReduceAmount"] = sysFunction.ChinaRound(dReduceAmt, 4);
				}
			}

			if (dArtPosAmt != hReduceAmt)
			{
				DataRow dr = dt.Rows[dt.Rows.Count - 1];
				if (CommFunc.ConvertDBNullToDouble(dr["mFActualAmount"]) == 0) { 
					dr = dt.Rows[0];
				}
				
				if (CommFunc.ConvertDBNullToDecimal(dr["mFQty"]) != 0)
				{
					dr["mFActualPrice"] = CommFunc.ConvertDBNullToDecimal(dr["mFActualAmount"]) / CommFunc.ConvertDBNullToDecimal(dr["mFQty"]);
				}

				dReduceAmt = CommFunc.ConvertDBNullToDecimal(dr["mFReduceAmount"]) + (hReduceAmt - dArtPosAmt);
                dr["mFReduceAmount"] = sysFunction.ChinaRound(dReduceAmt, 4);
			}
		}

		private void ExeSave()
		{
			// Saves only when the input is empty: with rows present the bill is settled, otherwise
			// the cashier is prompted.
			if (txtSendKey.Text == "")
			{
				if (gridBalace.RowCount > 0)
				{
					A_SaveData();
				}
				else
				{
					MessageBox.Show("请录入支付金额!", "提示");
				}
			}

		}

        #region 输入金额
        private void txtMoney_KeyDown(object sender, KeyEventArgs e)
		{
			// F1–F12 and A–Z are hotkeys. The key is found in mKeyChr row 1, and the button with
			// that payment id (found by its BtnN name) selects the type, adding the payment at
			// once under the same rule as PayTypeClick. Enter saves when the input is empty and
			// otherwise adds the typed amount.
			int k = e.KeyValue;
			if ((k >= (int)Keys.F1 && k <= (int)Keys.F12) | (k >= (int)Keys.A && k <= (int)Keys.Z))
			{
				int iPayID = 0;
				for (int i = 0; i < mKeyChr.GetLength(1); i++)
				{
					if (mKeyChr[1, i] == k)
					{
						iPayID = mKeyChr[0, i];
						for (int j = 0; j < mKeyChr.GetLength(1); j++)
						{
							KsButton btn = (KsButton)FindControl(pHeader, "Btn" + (j + 1).ToString());
							if (btn == null) continue;
							if (CommFunc.ConvertDBNullToInt32(btn.Tag.ToString()) == iPayID)
							{
								lbType.Tag = btn.Tag;
								//显示支付方式
								lbType.Text = btn.ButtonText.Substring(0, btn.ButtonText.IndexOf('('));
								if (CommFunc.ConvertDBNullToDecimal(txtSendKey.Text) != 0 && SysVar.iFSelPayType == 1 && CommFunc.ConvertDBNullToInt32(lbType.Tag) > 0)
								{

									AddBalance();
								}
							}
						}
					}
				}
			}
			else
			{
				//回车确认操作方式
				if (e.KeyCode == Keys.Return)
				{
					if (txtSendKey.Text.Length == 0)
					{
						DoOK();
					}
					else
					{
						AddBalance();
					}
				}
			}
		}
		#endregion

        protected override void Dispose(bool disposing)
        {
            // Disposes the form's component container before the base form is disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Builds the layout. BindType fills the header's flow panel at run time. The grid shows
        /// FPayAmount, POS_PayJe and a hidden FPayFlag column, the on-screen keyboard types into
        /// txtSendKey, and KeyPreview lets the form see keys first.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSetBalance));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pHeader = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.txtCardNo = new System.Windows.Forms.TextBox();
            this.txtDisAmount = new System.Windows.Forms.TextBox();
            this.txtReduceAmount = new System.Windows.Forms.TextBox();
            this.gridBalace = new System.Windows.Forms.DataGridView();
            this.mpayname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.POS_PayJe = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FPayFlag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmsPay = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsm_ClearPay = new System.Windows.Forms.ToolStripMenuItem();
            this.picNumber100 = new System.Windows.Forms.PictureBox();
            this.picNumber50 = new System.Windows.Forms.PictureBox();
            this.picNumber20 = new System.Windows.Forms.PictureBox();
            this.picNumber10 = new System.Windows.Forms.PictureBox();
            this.cyKeyBoard1 = new ControlLib.KsKeyBoard();
            this.txtSendKey = new System.Windows.Forms.TextBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lblChangeAmt = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblRealAmt = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblAmount = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbType = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.pHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridBalace)).BeginInit();
            this.cmsPay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picNumber100)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNumber50)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNumber20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNumber10)).BeginInit();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.pHeader);
            this.splitContainer1.Panel1.Controls.Add(this.txtCardNo);
            this.splitContainer1.Panel1.Controls.Add(this.txtDisAmount);
            this.splitContainer1.Panel1.Controls.Add(this.txtReduceAmount);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(249)))), ((int)(((byte)(233)))));
            this.splitContainer1.Panel2.Controls.Add(this.gridBalace);
            this.splitContainer1.Panel2.Controls.Add(this.picNumber100);
            this.splitContainer1.Panel2.Controls.Add(this.picNumber50);
            this.splitContainer1.Panel2.Controls.Add(this.picNumber20);
            this.splitContainer1.Panel2.Controls.Add(this.picNumber10);
            this.splitContainer1.Panel2.Controls.Add(this.cyKeyBoard1);
            this.splitContainer1.Panel2.Controls.Add(this.panel4);
            this.splitContainer1.Panel2.Controls.Add(this.txtSendKey);
            this.splitContainer1.Panel2.Controls.Add(this.panel3);
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Panel2.Controls.Add(this.label6);
            this.splitContainer1.Panel2.Controls.Add(this.label1);
            this.splitContainer1.Panel2.Controls.Add(this.label4);
            this.splitContainer1.Panel2.Controls.Add(this.label11);
            this.splitContainer1.Panel2.Controls.Add(this.label2);
            this.splitContainer1.Size = new System.Drawing.Size(858, 469);
            this.splitContainer1.SplitterDistance = 60;
            this.splitContainer1.SplitterWidth = 3;
            this.splitContainer1.TabIndex = 36;
            // 
            // pHeader
            // 
            this.pHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(145)))), ((int)(((byte)(215)))));
            this.pHeader.Controls.Add(this.flowLayoutPanel1);
            this.pHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pHeader.Location = new System.Drawing.Point(0, 0);
            this.pHeader.Name = "pHeader";
            this.pHeader.Size = new System.Drawing.Size(858, 60);
            this.pHeader.TabIndex = 7;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(2);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(2);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(858, 60);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // txtCardNo
            // 
            this.txtCardNo.Enabled = false;
            this.txtCardNo.Location = new System.Drawing.Point(817, 109);
            this.txtCardNo.Name = "txtCardNo";
            this.txtCardNo.Size = new System.Drawing.Size(100, 21);
            this.txtCardNo.TabIndex = 35;
            this.txtCardNo.Tag = "0";
            // 
            // txtDisAmount
            // 
            this.txtDisAmount.Enabled = false;
            this.txtDisAmount.Location = new System.Drawing.Point(817, 45);
            this.txtDisAmount.Name = "txtDisAmount";
            this.txtDisAmount.Size = new System.Drawing.Size(100, 21);
            this.txtDisAmount.TabIndex = 33;
            this.txtDisAmount.Text = "0";
            // 
            // txtReduceAmount
            // 
            this.txtReduceAmount.Enabled = false;
            this.txtReduceAmount.Location = new System.Drawing.Point(817, 77);
            this.txtReduceAmount.Name = "txtReduceAmount";
            this.txtReduceAmount.Size = new System.Drawing.Size(100, 21);
            this.txtReduceAmount.TabIndex = 34;
            this.txtReduceAmount.Text = "0";
            // 
            // gridBalace
            // 
            this.gridBalace.AllowUserToAddRows = false;
            this.gridBalace.AllowUserToResizeRows = false;
            this.gridBalace.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(251)))), ((int)(((byte)(227)))));
            this.gridBalace.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gridBalace.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(240)))), ((int)(((byte)(175)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridBalace.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridBalace.ColumnHeadersHeight = 30;
            this.gridBalace.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mpayname,
            this.FNumber,
            this.POS_PayJe,
            this.FPayFlag});
            this.gridBalace.ContextMenuStrip = this.cmsPay;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridBalace.DefaultCellStyle = dataGridViewCellStyle2;
            this.gridBalace.Location = new System.Drawing.Point(5, 270);
            this.gridBalace.MultiSelect = false;
            this.gridBalace.Name = "gridBalace";
            this.gridBalace.RowHeadersVisible = false;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gridBalace.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.gridBalace.RowTemplate.Height = 23;
            this.gridBalace.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridBalace.Size = new System.Drawing.Size(334, 116);
            this.gridBalace.TabIndex = 37;
            // 
            // mpayname
            // 
            this.mpayname.DataPropertyName = "mpayname";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.mpayname.DefaultCellStyle = dataGridViewCellStyle4;
            this.mpayname.HeaderText = "付款方式";
            this.mpayname.Name = "mpayname";
            this.mpayname.ReadOnly = true;
            this.mpayname.Width = 120;
            // 
            // FNumber
            // 
            this.FNumber.DataPropertyName = "FPayAmount";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.Format = "N2";
            dataGridViewCellStyle5.NullValue = null;
            this.FNumber.DefaultCellStyle = dataGridViewCellStyle5;
            this.FNumber.HeaderText = "支付金额";
            this.FNumber.Name = "FNumber";
            this.FNumber.ReadOnly = true;
            this.FNumber.Width = 90;
            // 
            // POS_PayJe
            // 
            this.POS_PayJe.DataPropertyName = "POS_PayJe";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.Format = "N2";
            dataGridViewCellStyle6.NullValue = null;
            this.POS_PayJe.DefaultCellStyle = dataGridViewCellStyle6;
            this.POS_PayJe.HeaderText = "付款金额";
            this.POS_PayJe.Name = "POS_PayJe";
            this.POS_PayJe.ReadOnly = true;
            this.POS_PayJe.Width = 90;
            // 
            // FPayFlag
            // 
            this.FPayFlag.DataPropertyName = "FPayFlag";
            this.FPayFlag.HeaderText = "已付";
            this.FPayFlag.Name = "FPayFlag";
            this.FPayFlag.Visible = false;
            this.FPayFlag.Width = 50;
            // 
            // cmsPay
            // 
            this.cmsPay.Font = new System.Drawing.Font("微软雅黑", 13F);
            this.cmsPay.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsm_ClearPay});
            this.cmsPay.Name = "contextMenuStrip1";
            this.cmsPay.Size = new System.Drawing.Size(189, 32);
            // 
            // tsm_ClearPay
            // 
            this.tsm_ClearPay.Name = "tsm_ClearPay";
            this.tsm_ClearPay.Size = new System.Drawing.Size(188, 28);
            this.tsm_ClearPay.Text = "清空支付明细";
            this.tsm_ClearPay.Click += new System.EventHandler(this.tsm_ClearPay_Click);
            // 
            // picNumber100
            // 
            this.picNumber100.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picNumber100.Image = ((System.Drawing.Image)(resources.GetObject("picNumber100.Image")));
            this.picNumber100.Location = new System.Drawing.Point(351, 321);
            this.picNumber100.Name = "picNumber100";
            this.picNumber100.Size = new System.Drawing.Size(97, 71);
            this.picNumber100.TabIndex = 36;
            this.picNumber100.TabStop = false;
            this.picNumber100.Tag = "100";
            this.picNumber100.Click += new System.EventHandler(this.picNumber10_Click);
            // 
            // picNumber50
            // 
            this.picNumber50.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picNumber50.Image = ((System.Drawing.Image)(resources.GetObject("picNumber50.Image")));
            this.picNumber50.Location = new System.Drawing.Point(351, 248);
            this.picNumber50.Name = "picNumber50";
            this.picNumber50.Size = new System.Drawing.Size(97, 71);
            this.picNumber50.TabIndex = 35;
            this.picNumber50.TabStop = false;
            this.picNumber50.Tag = "50";
            this.picNumber50.Click += new System.EventHandler(this.picNumber10_Click);
            // 
            // picNumber20
            // 
            this.picNumber20.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picNumber20.Image = ((System.Drawing.Image)(resources.GetObject("picNumber20.Image")));
            this.picNumber20.Location = new System.Drawing.Point(350, 175);
            this.picNumber20.Name = "picNumber20";
            this.picNumber20.Size = new System.Drawing.Size(97, 71);
            this.picNumber20.TabIndex = 34;
            this.picNumber20.TabStop = false;
            this.picNumber20.Tag = "20";
            this.picNumber20.Click += new System.EventHandler(this.picNumber10_Click);
            // 
            // picNumber10
            // 
            this.picNumber10.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picNumber10.Image = ((System.Drawing.Image)(resources.GetObject("picNumber10.Image")));
            this.picNumber10.Location = new System.Drawing.Point(350, 101);
            this.picNumber10.Name = "picNumber10";
            this.picNumber10.Size = new System.Drawing.Size(97, 71);
            this.picNumber10.TabIndex = 33;
            this.picNumber10.TabStop = false;
            this.picNumber10.Tag = "10";
            this.picNumber10.Click += new System.EventHandler(this.picNumber10_Click);
            // 
            // cyKeyBoard1
            // 
            this.cyKeyBoard1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cyKeyBoard1.BackgroundImage")));
            this.cyKeyBoard1.InputControl = this.txtSendKey;
            this.cyKeyBoard1.Location = new System.Drawing.Point(449, 98);
            this.cyKeyBoard1.Name = "cyKeyBoard1";
            this.cyKeyBoard1.Size = new System.Drawing.Size(406, 295);
            this.cyKeyBoard1.TabIndex = 14;
            // 
            // txtSendKey
            // 
            this.txtSendKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSendKey.Font = new System.Drawing.Font("Arial", 50F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSendKey.Location = new System.Drawing.Point(485, 9);
            this.txtSendKey.MaxLength = 28;
            this.txtSendKey.Name = "txtSendKey";
            this.txtSendKey.Size = new System.Drawing.Size(361, 84);
            this.txtSendKey.TabIndex = 15;
            this.txtSendKey.TextChanged += new System.EventHandler(this.txtMoney_TextChanged);
            this.txtSendKey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMoney_KeyDown);
            this.txtSendKey.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMoney_KeyPress);
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.White;
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.lblChangeAmt);
            this.panel4.Location = new System.Drawing.Point(119, 203);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(220, 61);
            this.panel4.TabIndex = 32;
            // 
            // lblChangeAmt
            // 
            this.lblChangeAmt.Font = new System.Drawing.Font("Times New Roman", 40F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblChangeAmt.Location = new System.Drawing.Point(2, 2);
            this.lblChangeAmt.Name = "lblChangeAmt";
            this.lblChangeAmt.Size = new System.Drawing.Size(213, 54);
            this.lblChangeAmt.TabIndex = 26;
            this.lblChangeAmt.Text = "0";
            this.lblChangeAmt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.lblRealAmt);
            this.panel3.Location = new System.Drawing.Point(119, 135);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(220, 63);
            this.panel3.TabIndex = 31;
            // 
            // lblRealAmt
            // 
            this.lblRealAmt.Font = new System.Drawing.Font("Times New Roman", 40F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRealAmt.Location = new System.Drawing.Point(3, 3);
            this.lblRealAmt.Name = "lblRealAmt";
            this.lblRealAmt.Size = new System.Drawing.Size(212, 56);
            this.lblRealAmt.TabIndex = 25;
            this.lblRealAmt.Text = "0";
            this.lblRealAmt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.lblAmount);
            this.panel2.Location = new System.Drawing.Point(119, 67);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(220, 62);
            this.panel2.TabIndex = 30;
            // 
            // lblAmount
            // 
            this.lblAmount.Font = new System.Drawing.Font("Times New Roman", 40F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAmount.Location = new System.Drawing.Point(2, 2);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Size = new System.Drawing.Size(212, 56);
            this.lblAmount.TabIndex = 24;
            this.lblAmount.Text = "0";
            this.lblAmount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lbType);
            this.panel1.Location = new System.Drawing.Point(119, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(220, 59);
            this.panel1.TabIndex = 29;
            // 
            // lbType
            // 
            this.lbType.AutoSize = true;
            this.lbType.BackColor = System.Drawing.Color.White;
            this.lbType.Font = new System.Drawing.Font("黑体", 26F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbType.ForeColor = System.Drawing.Color.Green;
            this.lbType.Location = new System.Drawing.Point(4, 12);
            this.lbType.Name = "lbType";
            this.lbType.Size = new System.Drawing.Size(126, 35);
            this.lbType.TabIndex = 28;
            this.lbType.Text = "人民币";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("宋体", 32F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.Location = new System.Drawing.Point(2, 211);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(130, 43);
            this.label6.TabIndex = 22;
            this.label6.Text = "找零:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 32F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(4, 76);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(130, 43);
            this.label1.TabIndex = 20;
            this.label1.Text = "应收:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 32F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(2, 145);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(130, 43);
            this.label4.TabIndex = 21;
            this.label4.Text = "实收:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("黑体", 40F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label11.Location = new System.Drawing.Point(338, 25);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(161, 54);
            this.label11.TabIndex = 13;
            this.label11.Text = "支付:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 32F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(2, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(130, 43);
            this.label2.TabIndex = 26;
            this.label2.Text = "方式:";
            // 
            // frmSetBalance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(249)))), ((int)(((byte)(233)))));
            this.ClientSize = new System.Drawing.Size(858, 469);
            this.ControlBox = false;
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSetBalance";
            this.ShowInTaskbar = false;
            this.Text = "收款结算";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSetBalance_FormClosing);
            this.Load += new System.EventHandler(this.frmSetBalance_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmSetBalance_KeyDown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.pHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridBalace)).EndInit();
            this.cmsPay.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picNumber100)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNumber50)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNumber20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNumber10)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pHeader;
        private System.Windows.Forms.Label label11;
        private ControlLib.KsKeyBoard cyKeyBoard1;
        /// <summary>
        /// Amount or payment code input; all of the amount logic reads its text.
        /// </summary>
        private System.Windows.Forms.TextBox txtSendKey;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Text shows the selected type's name, and Tag holds its payment id, where 0 is treated as
        /// cash.
        /// </summary>
        private System.Windows.Forms.Label lbType;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblAmount;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        /// <summary>
        /// Payable amount as text; most methods parse it back as the total due.
        /// </summary>
        private System.Windows.Forms.Label lblRealAmt;
        private System.Windows.Forms.Label lblChangeAmt;
        private System.Windows.Forms.TextBox txtDisAmount;
        private System.Windows.Forms.TextBox txtReduceAmount;
        /// <summary>
        /// Public so the caller can set it. Text is the member card number and Tag the member id
        /// read at settlement; an empty Text means no card.
        /// </summary>
        public System.Windows.Forms.TextBox txtCardNo;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.PictureBox picNumber10;
        private System.Windows.Forms.PictureBox picNumber100;
        private System.Windows.Forms.PictureBox picNumber50;
        private System.Windows.Forms.PictureBox picNumber20;
        private System.Windows.Forms.DataGridView gridBalace;
        private System.Windows.Forms.ContextMenuStrip cmsPay;
        private System.Windows.Forms.ToolStripMenuItem tsm_ClearPay;
        private System.Windows.Forms.DataGridViewTextBoxColumn mpayname;
        private System.Windows.Forms.DataGridViewTextBoxColumn FNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn POS_PayJe;
        private System.Windows.Forms.DataGridViewTextBoxColumn FPayFlag;
	}
}
