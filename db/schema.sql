-- ============================================================================
-- schema.sql: the store database (本地门店库) of the POS program.
-- The SQL Server replacement in stubs/SqlServer runs this file at start.
-- Tables and columns are named and spelled as src/*.cs uses them.
-- Shipped rows: one Parameter row, one Parameter_Pos row, store 1, and the cash
-- and bank-card pay types. No shop data (cashiers, goods, members, prices).
-- Stored procedures, rights tables and held-bill tables are added elsewhere.
-- ============================================================================

-- Parameter: system parameters, one row (frmParaSetup A_getParaMain, frmMainWin ShowBirthdayMember, SysClass.GetSysPara)
CREATE TABLE Parameter (
    BalanceMode int NOT NULL DEFAULT (0),
    FScaleConvert int NOT NULL DEFAULT (0),
    BalanceInfo nvarchar(500) NULL DEFAULT (N''),
    mVIP_Link bit NOT NULL DEFAULT (0)
)
GO

-- Parameter_Pos: till parameters, one row (frmParaSetup A_getParaPos/SaveVipPriceSet, SysPrint, frmSetBalance, FrmMainWin.xaml A_SetRestorePrice, SysClass.GetSysPara)
CREATE TABLE Parameter_Pos (
    LED_ComNeber int NOT NULL DEFAULT (0),
    LED_Type int NOT NULL DEFAULT (0),
    LED_ComMode int NOT NULL DEFAULT (0),
    PrinterSpec int NOT NULL DEFAULT (0),
    PrinterMode int NOT NULL DEFAULT (0),
    FPrinterPortID int NOT NULL DEFAULT (0),
    Printer_COM nvarchar(200) NULL DEFAULT (N''),
    MoneyBoxOut int NOT NULL DEFAULT (0),
    PrinCodeMode int NOT NULL DEFAULT (0),
    PrinVIPInfo int NOT NULL DEFAULT (0),
    PrinPaperSpec int NOT NULL DEFAULT (0),
    PrinYwyInfo int NOT NULL DEFAULT (0),
    PrinMode int NOT NULL DEFAULT (0),
    PrinUserInfo int NOT NULL DEFAULT (0),
    PrinNullRows int NOT NULL DEFAULT (0),
    PrinNullRowsH int NOT NULL DEFAULT (0),
    PrinTitle1 nvarchar(100) NULL DEFAULT (N''),
    PrinTitle2 nvarchar(100) NULL DEFAULT (N''),
    PrinFooter1 nvarchar(100) NULL DEFAULT (N''),
    PrinFooter2 nvarchar(100) NULL DEFAULT (N''),
    PayType int NOT NULL DEFAULT (0),
    mDefaultPaymentType int NOT NULL DEFAULT (0),
    mFSysStyle int NOT NULL DEFAULT (0),
    CustShowSpec int NOT NULL DEFAULT (0),
    mFCstShow_Flag bit NOT NULL DEFAULT (0),
    mFCstShow_Left int NOT NULL DEFAULT (0),
    mFCstShow_Top int NOT NULL DEFAULT (0),
    mFCstShow_Height int NOT NULL DEFAULT (0),
    mFCstShow_Width int NOT NULL DEFAULT (0),
    mFCstShow_Show nvarchar(200) NULL DEFAULT (N''),
    mFScaleSpPrice int NOT NULL DEFAULT (0),
    mFScaleVipPrice int NOT NULL DEFAULT (0),
    mFScaleType int NOT NULL DEFAULT (0),
    mFScalePort nvarchar(50) NULL DEFAULT (N''),
    mFBaudRate int NOT NULL DEFAULT (9600),
    mFCodeBarVerify int NOT NULL DEFAULT (0),
    mFTradeType int NOT NULL DEFAULT (0),
    mFMemberRmoFlag int NOT NULL DEFAULT (0),
    mFCardReaderID int NOT NULL DEFAULT (0),
    mFGetRightType int NOT NULL DEFAULT (0),
    mFGetLargessKey bit NOT NULL DEFAULT (0),
    mFUpdataType int NOT NULL DEFAULT (0),
    mFUpdataQty int NOT NULL DEFAULT (0),
    mVIP_minJe decimal(18,2) NOT NULL DEFAULT (0),
    mFPosNumber int NOT NULL DEFAULT (0),
    FfinanceID int NOT NULL DEFAULT (0),
    mFchkFinanceAccount bit NOT NULL DEFAULT (0),
    mFMergedRowFlag bit NOT NULL DEFAULT (0),
    mFUPOS_Type int NOT NULL DEFAULT (0),
    mFUPOSNumber nvarchar(50) NULL DEFAULT (N''),
    mFUPOSComPort int NOT NULL DEFAULT (0),
    mFUPOSComBaudRate int NOT NULL DEFAULT (9600),
    mFUPOSComTimeOut int NOT NULL DEFAULT (60),
    mFRebateCvtFlag bit NOT NULL DEFAULT (0),
    mFLgDisFlag int NOT NULL DEFAULT (0),
    mFiled_03 bit NOT NULL DEFAULT (0),
    mFiled_04 bit NOT NULL DEFAULT (0),
    mFiled_05 int NOT NULL DEFAULT (0),
    mFLookName bit NOT NULL DEFAULT (0),
    mFGetVipPhone bit NOT NULL DEFAULT (0),
    mFBrokenNetCls bit NOT NULL DEFAULT (0),
    mFReduceType bit NOT NULL DEFAULT (0),
    mFMallBillFlag bit NOT NULL DEFAULT (0),
    Promo_AgioBZ bit NOT NULL DEFAULT (0),
    PAgio_AgioBZ bit NOT NULL DEFAULT (0),
    mFSelLgType int NOT NULL DEFAULT (0),
    mFSelPayType int NOT NULL DEFAULT (0),
    mFSendPayAmt int NOT NULL DEFAULT (0),
    mFMallPrinFlag bit NOT NULL DEFAULT (0),
    mFRefundPosFlag bit NOT NULL DEFAULT (0),
    mFBillPrintPcs int NOT NULL DEFAULT (1),
    mFAutoDeletePosDays int NOT NULL DEFAULT (0),
    mFPay_type int NOT NULL DEFAULT (0),
    mFPay_storeid nvarchar(200) NULL DEFAULT (N''),
    mFPay_appid nvarchar(200) NULL DEFAULT (N''),
    mFPay_appkey nvarchar(500) NULL DEFAULT (N''),
    mFPay_shopid nvarchar(200) NULL DEFAULT (N''),
    mFPay_endor_sn nvarchar(200) NULL DEFAULT (N''),
    mFPay_vendor_key nvarchar(500) NULL DEFAULT (N''),
    mFPay_activate_code nvarchar(200) NULL DEFAULT (N''),
    mFPay_XJL_Code nvarchar(200) NULL DEFAULT (N''),
    mFPay_XJL_Key nvarchar(500) NULL DEFAULT (N''),
    mMerchantCode nvarchar(100) NULL DEFAULT (N''),
    mTerminalId nvarchar(100) NULL DEFAULT (N''),
    mPAStoreId nvarchar(100) NULL DEFAULT (N''),
    mFMPayRtTime int NOT NULL DEFAULT (60),
    mFDcPointQty int NOT NULL DEFAULT (3),
    mFDcPointQtyUn int NOT NULL DEFAULT (0),
    mFPrDecimal int NOT NULL DEFAULT (2),
    mFShowGoodsList int NOT NULL DEFAULT (0),
    mFClassBillType int NOT NULL DEFAULT (0),
    PosTemp_Max int NOT NULL DEFAULT (10),
    FWebServiceUrl nvarchar(500) NULL DEFAULT (N''),
    mVIP_LocaType int NOT NULL DEFAULT (0),
    FSetClassType int NOT NULL DEFAULT (0),
    FSelEmpType int NOT NULL DEFAULT (0),
    mFIntegralFlag int NOT NULL DEFAULT (0),
    mFGetherType int NOT NULL DEFAULT (0),
    mFullScreeFlag bit NOT NULL DEFAULT (0),
    DefaultStBm int NOT NULL DEFAULT (0),
    mFVipPrice_Base int NOT NULL DEFAULT (1),
    mFVipPrice_Prom int NOT NULL DEFAULT (2),
    mFVipPrice_TDis int NOT NULL DEFAULT (3)
)
GO

-- Storage: stores (frmParaSetup txtStock, frmSetBalance A_SaveData points)
CREATE TABLE Storage (
    stid int NOT NULL PRIMARY KEY,
    stzdm nvarchar(50) NULL,
    stmc nvarchar(100) NULL,
    posOrdersRewardProportion int NULL
)
GO

-- ProductK / ProductLb / ProductUnit: goods, categories, units (FrmMainWin.xaml AddDataRow/AddDataRow_Lg, frmMainWin AddDataRow_Bl, SysLargessMade SetLargessData, SysPrint member slips)
CREATE TABLE ProductK (
    FItemID int NOT NULL PRIMARY KEY,
    FNumber nvarchar(50) NULL,
    prtm nvarchar(50) NULL,
    prmc nvarchar(100) NULL,
    prpym nvarchar(100) NULL,
    ggxh nvarchar(100) NULL,
    UnitID int NOT NULL DEFAULT (0),
    UnitXS decimal(18,4) NOT NULL DEFAULT (1),
    Przdm int NOT NULL DEFAULT (0),
    lsj decimal(18,4) NOT NULL DEFAULT (0),
    minpfj decimal(18,4) NOT NULL DEFAULT (0),
    prlbID int NOT NULL DEFAULT (0),
    FCouponType int NOT NULL DEFAULT (0),
    FPriceMode int NOT NULL DEFAULT (0),
    Fcompagesflag int NOT NULL DEFAULT (0),
    isGroup int NOT NULL DEFAULT (0),
    isuse int NOT NULL DEFAULT (1),
    goodsScope nvarchar(500) NULL DEFAULT (N'shop'),
    mPrB_ID int NULL,
    mghdwID int NULL,
    mPrA_ID int NULL
)
CREATE TABLE ProductLb (
    LB_ID int NOT NULL PRIMARY KEY,
    lb_zdm nvarchar(50) NULL,
    lb_mc nvarchar(100) NULL,
    lb_jb int NOT NULL DEFAULT (0),
    lb_fl nvarchar(50) NULL
)
CREATE TABLE ProductUnit (
    FUnitID int NOT NULL PRIMARY KEY,
    UnitName nvarchar(50) NULL
)
GO

-- t_GoodsPromotion: quantity discounts, FDiscount of the list price from FMinQty on (SysFunction.GetPromotionPriceByConditon)
CREATE TABLE t_GoodsPromotion (
    FID int IDENTITY(1,1) PRIMARY KEY,
    FItemID int NOT NULL DEFAULT (0),
    FStockID int NOT NULL DEFAULT (0),
    FMinQty decimal(18,4) NOT NULL DEFAULT (0),
    FDiscount decimal(18,4) NOT NULL DEFAULT (1),
    FBeginDate datetime NULL,
    FEndDate datetime NULL
)
GO

-- t_GoodsGift: buy FMinQty of the goods whose Przdm is FPrzdm, get FGiftQty of FGiftItemID free (frmMainWin AddGiftRow)
CREATE TABLE t_GoodsGift (
    FID int IDENTITY(1,1) PRIMARY KEY,
    FPrzdm int NOT NULL DEFAULT (0),
    FStockID int NOT NULL DEFAULT (0),
    FMinQty decimal(18,4) NOT NULL DEFAULT (0),
    FGiftItemID int NOT NULL DEFAULT (0),
    FGiftQty decimal(18,4) NOT NULL DEFAULT (0),
    FBeginDate datetime NULL,
    FEndDate datetime NULL
)
-- t_GoodsAddPrice: add-on purchase (加价购): with goods whose Przdm is FPrzdm on the bill, FItemID may be bought at FPrice (SysFunction.GetPromotionPriceByConditon_addPrice)
CREATE TABLE t_GoodsAddPrice (
    FID int IDENTITY(1,1) PRIMARY KEY,
    FPrzdm int NOT NULL DEFAULT (0),
    FStockID int NOT NULL DEFAULT (0),
    FItemID int NOT NULL DEFAULT (0),
    FPrice decimal(18,4) NOT NULL DEFAULT (0),
    FBeginDate datetime NULL,
    FEndDate datetime NULL
)
GO

-- SalesPriceAdjust: store price adjustments, newest MEntryID wins (FrmMainWin.xaml AddDataRow, frmMainWin AddDataRow_Bl, SysFunction.GetSpPrice)
CREATE TABLE SalesPriceAdjust (
    MEntryID int NOT NULL PRIMARY KEY,
    MFitemID int NOT NULL DEFAULT (0),
    VSP_stid int NOT NULL DEFAULT (0),
    VSPMx_ndj decimal(18,4) NOT NULL DEFAULT (0),
    VSPAdjustMode int NULL,
    VSPstate int NOT NULL DEFAULT (0),
    VSP_StarDt datetime NULL,
    VSP_EndDt datetime NULL
)
GO

-- corecmsgoodsdetailgroup: components of a group product (FrmMainWin.xaml AddDataRow, isGroup)
CREATE TABLE corecmsgoodsdetailgroup (
    id int NOT NULL PRIMARY KEY,
    mainGoodsId int NOT NULL DEFAULT (0),
    productsId int NOT NULL DEFAULT (0),
    quantity decimal(18,4) NOT NULL DEFAULT (0),
    price decimal(18,4) NOT NULL DEFAULT (0),
    amount decimal(18,2) NOT NULL DEFAULT (0)
)
GO

-- Employee: salespersons (FrmMainWin.3 A_GetEmployee; receipt emzdm/emmc via Pr_PosK.mywyID)
CREATE TABLE Employee (
    EmID int NOT NULL PRIMARY KEY,
    emzdm nvarchar(50) NULL,
    emmc nvarchar(100) NULL,
    emisuse int NOT NULL DEFAULT (1)
)
-- handlers: cashiers (SysPrint member slips; receipt hazdm/hamc via Pr_PosK.mczyID)
CREATE TABLE handlers (
    haID int NOT NULL PRIMARY KEY,
    hazdm nvarchar(50) NULL,
    hamc nvarchar(100) NULL,
    hapwd nvarchar(50) NULL
)
GO

-- t_PosRights: each cashier's till rights, one bit per right name that frmMainWin.A_GetRsPos is asked for;
-- FAgioLimit is the lowest discount the cashier may give (frmLogin, frmMainWin.A_GetRsPos)
CREATE TABLE t_PosRights (
    haID int NOT NULL PRIMARY KEY,
    CanGoodsDiscount int NOT NULL DEFAULT (0),
    CanEditPosPrice int NOT NULL DEFAULT (0),
    mChanegelsj bit NOT NULL DEFAULT (0),
    mChangeDjBz bit NOT NULL DEFAULT (0),
    mOnePr_Agio bit NOT NULL DEFAULT (0),
    mOrderAgio bit NOT NULL DEFAULT (0),
    mDeleteARow bit NOT NULL DEFAULT (0),
    mReturnPrs bit NOT NULL DEFAULT (0),
    mField_09 bit NOT NULL DEFAULT (0),
    mOpenMoneyBox bit NOT NULL DEFAULT (0),
    FMcPayRtFlag bit NOT NULL DEFAULT (0),
    mParaSetup bit NOT NULL DEFAULT (0),
    FAgioLimit decimal(18,4) NOT NULL DEFAULT (0)
)
GO

-- VIP_UserInfo / VIP_Group / VIP_SpareJe: members, member groups, stored-value movements (FrmMainWin.3 A_GetVipData, frmSetBalance, SysPrint member slips, frmVIPBirthdayInfo)
CREATE TABLE VIP_UserInfo (
    VIP_InterID int NOT NULL PRIMARY KEY,
    CardNo nvarchar(50) NULL,
    UserName nvarchar(100) NULL,
    Telephone nvarchar(50) NULL,
    VIP_VGID int NOT NULL DEFAULT (0),
    FVIP_Type int NOT NULL DEFAULT (0),
    CardType int NOT NULL DEFAULT (0),
    CardState int NOT NULL DEFAULT (0),
    VIPagio decimal(18,4) NOT NULL DEFAULT (1),
    mSpareFs decimal(18,2) NOT NULL DEFAULT (0),
    mSpareJe decimal(18,2) NOT NULL DEFAULT (0),
    FAmountStr nvarchar(200) NULL,
    FMallMemberID int NOT NULL DEFAULT (0),
    Birthday datetime NULL,
    FPassword nvarchar(200) NULL
)
CREATE TABLE VIP_Group (
    VGItemID int NOT NULL PRIMARY KEY,
    VG_mc nvarchar(100) NULL,
    VIPCardLx int NOT NULL DEFAULT (0)
)
CREATE TABLE VIP_SpareJe (
    KInterID int NOT NULL PRIMARY KEY,
    FBillNo nvarchar(50) NULL,
    mVIPID int NOT NULL DEFAULT (0),
    mHandlersID int NOT NULL DEFAULT (0),
    FGoodsID int NOT NULL DEFAULT (0),
    FPayTypeID int NOT NULL DEFAULT (0),
    mVIPSpareJe decimal(18,2) NOT NULL DEFAULT (0),
    mDate datetime NULL
)
-- t_VipPrice: member prices by member group VIP_VGID, FVGID 0 for every member (SysFunction.GetVipPrice)
CREATE TABLE t_VipPrice (
    FID int IDENTITY(1,1) PRIMARY KEY,
    FItemID int NOT NULL DEFAULT (0),
    FVGID int NOT NULL DEFAULT (0),
    FPrice decimal(18,4) NOT NULL DEFAULT (0)
)
GO

-- PayTypeInfo: pay types; mpayid is compared as a fixed id (0 cash, 5 bank card), mpayindex is the kind (frmSetBalance, FcInterfaces, SysPrint)
CREATE TABLE PayTypeInfo (
    mpayid int NOT NULL PRIMARY KEY,
    mpayzdm nvarchar(50) NULL,
    mpayname nvarchar(100) NULL,
    mpaylbmc nvarchar(100) NULL,
    mKeyChr nvarchar(20) NULL,
    mKeyWord int NOT NULL DEFAULT (0),
    mpayindex int NOT NULL DEFAULT (0),
    FDeleted int NOT NULL DEFAULT (0)
)
GO

-- Pr_PosK / Pr_PosMx / Pr_PosPay: sale bill, lines, payments; saved by frmSetBalance A_SaveData through SqlCommandBuilder over select * (KInterID from GetMaxID)
CREATE TABLE Pr_PosK (
    KInterID int NOT NULL PRIMARY KEY,
    PBillNo nvarchar(50) NULL,
    FBatchID int NOT NULL DEFAULT (0),
    mClassID int NOT NULL DEFAULT (0),
    PStID int NOT NULL DEFAULT (0),
    mczyID int NOT NULL DEFAULT (0),
    mywyID int NOT NULL DEFAULT (0),
    mVIP_ID int NOT NULL DEFAULT (0),
    mobile nvarchar(50) NULL,
    vipName nvarchar(100) NULL,
    PPosDate datetime NULL,
    PPosTime datetime NULL,
    pAmount decimal(18,2) NOT NULL DEFAULT (0),
    PRealAmount decimal(18,2) NOT NULL DEFAULT (0),
    PDiscount decimal(18,4) NOT NULL DEFAULT (1),
    PDisAmount decimal(18,2) NOT NULL DEFAULT (0),
    PReduceAmount decimal(18,2) NOT NULL DEFAULT (0),
    PPayAmount decimal(18,2) NOT NULL DEFAULT (0),
    PChangeAmount decimal(18,2) NOT NULL DEFAULT (0),
    VIP_Integral decimal(18,2) NOT NULL DEFAULT (0),
    pointBalance decimal(18,2) NOT NULL DEFAULT (0),
    FIntegralFlag int NOT NULL DEFAULT (0),
    FSourceInterID int NOT NULL DEFAULT (0),
    K_Upbz int NOT NULL DEFAULT (0)
)
CREATE TABLE Pr_PosMx (
    MEntryID int IDENTITY(1,1) PRIMARY KEY,
    MInterID int NOT NULL DEFAULT (0),
    mEntryNO int NOT NULL DEFAULT (0),
    mFItemID int NOT NULL DEFAULT (0),
    mFNumber nvarchar(50) NULL,
    mFCode nvarchar(50) NULL,
    mFName nvarchar(100) NULL,
    ggxh nvarchar(100) NULL,
    mFUnitID int NOT NULL DEFAULT (0),
    mUnitName nvarchar(50) NULL,
    mFUnitXS decimal(18,4) NOT NULL DEFAULT (1),
    mF_Przdm int NOT NULL DEFAULT (0),
    mlb_ID int NOT NULL DEFAULT (0),
    mFQty decimal(18,4) NOT NULL DEFAULT (0),
    mFPrice decimal(18,4) NOT NULL DEFAULT (0),
    mFActualPrice decimal(18,4) NOT NULL DEFAULT (0),
    mFDiscount decimal(18,4) NOT NULL DEFAULT (1),
    mFDiscount2 decimal(18,4) NOT NULL DEFAULT (1),
    minpfj decimal(18,4) NOT NULL DEFAULT (0),
    mFAmount decimal(18,4) NOT NULL DEFAULT (0),
    mFActualAmount decimal(18,4) NOT NULL DEFAULT (0),
    mFDisAmount decimal(18,4) NOT NULL DEFAULT (0),
    mFReduceAmount decimal(18,4) NOT NULL DEFAULT (0),
    mFPriceFor decimal(18,4) NOT NULL DEFAULT (0),
    mFAmountFor decimal(18,4) NOT NULL DEFAULT (0),
    mFDiscountFor decimal(18,4) NOT NULL DEFAULT (0),
    mFSendForFlag int NOT NULL DEFAULT (0),
    mFPOSType int NOT NULL DEFAULT (1),
    mFDataType int NOT NULL DEFAULT (1),
    mFPromType int NOT NULL DEFAULT (0),
    mFDis_Count int NOT NULL DEFAULT (0),
    FCouponType int NOT NULL DEFAULT (0),
    FPriceMode int NOT NULL DEFAULT (0),
    Fcompagesflag int NOT NULL DEFAULT (0),
    code nvarchar(50) NULL,
    rowId bigint NOT NULL DEFAULT (0),
    sourceRowId bigint NOT NULL DEFAULT (0),
    mFEmItemID int NOT NULL DEFAULT (0),
    mFScEntryID int NOT NULL DEFAULT (0),
    Mx_UpBz bit NOT NULL DEFAULT (0)
)
CREATE TABLE Pr_PosPay (
    MEntryID int IDENTITY(1,1) PRIMARY KEY,
    MInterID int NOT NULL DEFAULT (0),
    POS_PayID int NOT NULL DEFAULT (0),
    FPayIndex int NOT NULL DEFAULT (0),
    POS_PayJe decimal(18,2) NOT NULL DEFAULT (0),
    FPayAmount decimal(18,2) NOT NULL DEFAULT (0),
    POS_CardNo nvarchar(200) NULL,
    POS_CardType nvarchar(50) NULL,
    POS_Refno nvarchar(500) NULL,
    POS_Trace nvarchar(50) NULL,
    POS_POSID nvarchar(50) NULL,
    FGiveBackAMT decimal(18,2) NOT NULL DEFAULT (0),
    FGiveBackFlag int NOT NULL DEFAULT (0),
    FVIP_SpareJeID int NOT NULL DEFAULT (0)
)
GO

-- Pr_PosClass / t_PosClassAccount: cashier shifts and their per-pay-type amounts (NccController SetClassOrderToAPI, FcInterfaces, SysFunction.GetClassBillNo/GetHeaQClassID, pr_GetClassData)
CREATE TABLE Pr_PosClass (
    KInterID int NOT NULL PRIMARY KEY,
    FClassBillNo nvarchar(50) NULL,
    FClassName nvarchar(50) NULL,
    FUserID int NOT NULL DEFAULT (0),
    FStockID int NOT NULL DEFAULT (0),
    FDate_begin datetime NULL,
    FDate_End datetime NULL,
    BeginBoxMoney decimal(18,2) NOT NULL DEFAULT (0),
    FBillCount int NOT NULL DEFAULT (0),
    FOffWorkFlag int NOT NULL DEFAULT (0),
    FHeaQ_InterID int NOT NULL DEFAULT (0),
    FBillcode nvarchar(50) NULL,
    FCheckAmount decimal(18,2) NOT NULL DEFAULT (0),
    FCheckNumber nvarchar(50) NULL,
    FStepsFlag01 int NOT NULL DEFAULT (0),
    FStepsFlag08 int NOT NULL DEFAULT (0),
    hasPushToNc int NOT NULL DEFAULT (0)
)
CREATE TABLE t_PosClassAccount (
    FID int IDENTITY(1,1) PRIMARY KEY,
    FClassID int NOT NULL DEFAULT (0),
    FPayID int NOT NULL DEFAULT (0),
    FAmount decimal(18,2) NOT NULL DEFAULT (0),
    FCheckAmount decimal(18,2) NOT NULL DEFAULT (0)
)
GO

-- t_FC_Interface: finance (NC) interface settings, FDataType 1 parameters / 2 pay types (frmParaSetup DGV1/DGV2, FcInterfaces getMoneyDataSelect, NccController SaveInterfaceToSvr)
CREATE TABLE t_FC_Interface (
    FItemID int IDENTITY(1,1) PRIMARY KEY,
    FDataType int NOT NULL DEFAULT (0),
    FPayID int NOT NULL DEFAULT (0),
    FCode nvarchar(50) NULL,
    FName nvarchar(100) NULL,
    FVales nvarchar(500) NULL,
    FExplanation nvarchar(500) NULL,
    FRemark nvarchar(500) NULL,
    FChecked bit NOT NULL DEFAULT (0),
    FIsDetail bit NOT NULL DEFAULT (0)
)
GO

-- t_PosDeposit / t_PosDepositMaster: deposit slips (交款单) and their pay lines, uploaded by FcInterfaces
CREATE TABLE t_PosDeposit (
    KInterID int NOT NULL PRIMARY KEY,
    FBillNo nvarchar(50) NULL,
    FStockID int NOT NULL DEFAULT (0),
    FUserID int NOT NULL DEFAULT (0),
    FDate datetime NULL,
    FAmount decimal(18,2) NOT NULL DEFAULT (0),
    FCheckNumber nvarchar(50) NULL,
    K_UpBz int NOT NULL DEFAULT (0)
)
CREATE TABLE t_PosDepositMaster (
    MEntryID int IDENTITY(1,1) PRIMARY KEY,
    MInterID int NOT NULL DEFAULT (0),
    FEntryNo int NOT NULL DEFAULT (0),
    FPayID int NOT NULL DEFAULT (0),
    FAmount decimal(18,2) NOT NULL DEFAULT (0),
    FRemark nvarchar(500) NULL
)
GO

-- Pr_LargessK / Pr_LargessMx: promotions and their goods; mFTmp_* / FTmp_* / EndJe are per-sale scratch (SysLargessMade)
-- A promotion counts while PLstate = 1, PLKshbz = 1, PLstID is the store and today is within BeginDate..EndDate. By PLtype:
--   0/1/2 gift: the goods with mFGiftFlag = 0 are bought, mFQty of each for one set; each set gives mFQty of every
--         mFGiftFlag = 1 item at its mFPrice (frmMainWin.A_SetLargess adds them; type 1 reprices scanned gifts, pr_GetLargessSome1);
--         PLDiscount is the rate of the bought goods' price (SysFunction.GetLgMainGoodsPrice)
--   4  buy mFQty, one more free;  90 member price mFPrice;  91 member discount PLDiscount of the listed goods
--   93 bundle PLzdm: mFQty of each item for one bundle, at mFPrice per unit
CREATE TABLE Pr_LargessK (
    KInterID int NOT NULL PRIMARY KEY,
    PLtype int NOT NULL DEFAULT (0),
    PLstID int NOT NULL DEFAULT (0),
    PLKshbz int NOT NULL DEFAULT (0),
    PLstate int NOT NULL DEFAULT (0),
    BeginDate datetime NULL,
    EndDate datetime NULL,
    EndJe decimal(18,2) NOT NULL DEFAULT (0),
    FTmp_FInterID int NOT NULL DEFAULT (0),
    PLzdm nvarchar(50) NULL,
    PLDiscount decimal(18,4) NOT NULL DEFAULT (1)
)
CREATE TABLE Pr_LargessMx (
    MEntryID int NOT NULL PRIMARY KEY,
    MInterID int NOT NULL DEFAULT (0),
    MFitemID int NOT NULL DEFAULT (0),
    mFQty decimal(18,4) NOT NULL DEFAULT (0),
    mFPrice decimal(18,4) NOT NULL DEFAULT (0),
    mFGiftFlag int NOT NULL DEFAULT (0),
    mFTmp_mFQty decimal(18,4) NOT NULL DEFAULT (0),
    mFTmp_mFEntryNo int NOT NULL DEFAULT (0),
    mFTmp_mFAmount decimal(18,4) NOT NULL DEFAULT (0),
    mFTmp_mFInterID int NOT NULL DEFAULT (0),
    mFTmp_mFLgFlag int NOT NULL DEFAULT (0)
)
GO

-- t_FL_LargessSome / t_FL_LargessMade / t_FL_LargessSets: promotion work tables, filled per sale (SysLargessMade; SqlCommandBuilder inserts, mFInterID = GetMaxID batch number shared by all rows of a batch; columns the inserts leave unset take NULL)
CREATE TABLE t_FL_LargessSome (
    FID int IDENTITY(1,1) PRIMARY KEY,
    mFInterID int NOT NULL DEFAULT (0),
    mEntryNO int NOT NULL DEFAULT (0),
    bSourceEntryID int NULL,
    mFItemID int NOT NULL DEFAULT (0),
    mFClassID int NOT NULL DEFAULT (0),
    mFGroupID int NOT NULL DEFAULT (0),
    mFDataType int NOT NULL DEFAULT (0),
    mFQty decimal(18,4) NOT NULL DEFAULT (0),
    mFPrice decimal(18,4) NOT NULL DEFAULT (0),
    mFActualPrice decimal(18,4) NOT NULL DEFAULT (0),
    mFAmount decimal(18,4) NOT NULL DEFAULT (0),
    mFActualAmount decimal(18,4) NOT NULL DEFAULT (0),
    mFRealAmt decimal(18,4) NOT NULL DEFAULT (0),
    mFConvert decimal(18,4) NOT NULL DEFAULT (1),
    mFLgFlag int NOT NULL DEFAULT (0),
    mFLgQty decimal(18,4) NULL,
    mFLgPrice decimal(18,4) NULL,
    FLgBillID int NULL
)
CREATE TABLE t_FL_LargessMade (
    FID int IDENTITY(1,1) PRIMARY KEY,
    mFInterID int NULL,
    mFItemID int NULL,
    mFQty decimal(18,4) NULL,
    mFPrice decimal(18,4) NULL,
    mFActualPrice decimal(18,4) NULL,
    mFAmount decimal(18,4) NULL,
    mFActualAmount decimal(18,4) NULL,
    mFDataType int NULL,
    mFClassID int NULL,
    mPrB_ID int NULL,
    mghdwID int NULL,
    mPrA_ID int NULL
)
CREATE TABLE t_FL_LargessSets (
    FID int IDENTITY(1,1) PRIMARY KEY,
    mFInterID int NOT NULL DEFAULT (0),
    FLgBillID int NOT NULL DEFAULT (0),
    mFItemID int NOT NULL DEFAULT (0),
    mFQty decimal(18,4) NOT NULL DEFAULT (0)
)
GO

-- t_FL_RebateConvert: points-to-cash rules per member group (frmSetBalance sql_convert)
CREATE TABLE t_FL_RebateConvert (
    FInterID int NOT NULL PRIMARY KEY,
    FVGItemID int NOT NULL DEFAULT (0),
    FAmount decimal(18,2) NOT NULL DEFAULT (0),
    FIntegral decimal(18,4) NOT NULL DEFAULT (0),
    FLowIntegral decimal(18,4) NOT NULL DEFAULT (0),
    FCheckFlag int NOT NULL DEFAULT (0)
)
GO

-- VIP_PileRule_Made: points work table, lines numbered 1..n by the caller (frmSetBalance SumVIP_PileRule, pr_GetVipPileRule)
CREATE TABLE VIP_PileRule_Made (
    mInterID int NOT NULL PRIMARY KEY,
    mFitemID int NOT NULL DEFAULT (0),
    FLb_ID int NOT NULL DEFAULT (0),
    mFQty decimal(18,4) NOT NULL DEFAULT (0),
    mFPrice decimal(18,4) NOT NULL DEFAULT (0),
    mFActualPrice decimal(18,4) NOT NULL DEFAULT (0),
    mFActualAmount decimal(18,4) NOT NULL DEFAULT (0),
    PileRule int NOT NULL DEFAULT (0)
)
GO

-- t_UserLog: operator log, tied to the sale by FBatchID and to the saved bill by MInterID (SysFunction.A_SetUserLog, frmSetBalance SetUserLogID)
CREATE TABLE t_UserLog (
    FID int IDENTITY(1,1) PRIMARY KEY,
    FBatchID int NOT NULL DEFAULT (0),
    MInterID int NOT NULL DEFAULT (0),
    FRightCode nvarchar(50) NULL,
    FContent nvarchar(4000) NULL,
    FUserID int NOT NULL DEFAULT (0),
    FClassID int NOT NULL DEFAULT (0),
    FStockID int NOT NULL DEFAULT (0),
    FDate datetime NULL
)
GO

-- Default rows: one Parameter row and one Parameter_Pos row (read as Rows[0]), store 1, pay types cash (mpayid 0) and bank card (mpayid 5)
INSERT INTO Parameter (BalanceMode, FScaleConvert, BalanceInfo, mVIP_Link) VALUES (0, 0, N'', 0)
INSERT INTO Parameter_Pos (
    LED_ComNeber, LED_Type, LED_ComMode, PrinterSpec, PrinterMode, FPrinterPortID, Printer_COM, MoneyBoxOut,
    PrinCodeMode, PrinVIPInfo, PrinPaperSpec, PrinYwyInfo, PrinMode, PrinUserInfo, PrinNullRows, PrinNullRowsH,
    PrinTitle1, PrinTitle2, PrinFooter1, PrinFooter2, PayType, mDefaultPaymentType, mFSysStyle, CustShowSpec,
    mFScaleSpPrice, mFScaleVipPrice, mFScaleType, mFScalePort, mFBaudRate, mFCodeBarVerify, mFTradeType,
    mFMemberRmoFlag, mFCardReaderID, mFPosNumber, FfinanceID, mFMergedRowFlag, mFUPOS_Type, mFUPOSNumber,
    mFUPOSComPort, mFUPOSComBaudRate, mFUPOSComTimeOut, mFPay_type, mFBillPrintPcs, mFDcPointQty, mFDcPointQtyUn,
    mFPrDecimal, PosTemp_Max, FWebServiceUrl, DefaultStBm, mFVipPrice_Base, mFVipPrice_Prom, mFVipPrice_TDis)
VALUES (
    0, 0, 0, 0, 0, 0, N'', 0,
    0, 0, 0, 0, 0, 0, 0, 0,
    N'欢迎光临', N'', N'谢谢惠顾', N'', 0, 0, 0, 0,
    0, 0, 0, N'', 9600, 0, 0,
    0, 0, 1, 0, 0, 0, N'',
    0, 9600, 60, 0, 1, 3, 0,
    2, 10, N'http://127.0.0.1:8090/', 1, 1, 2, 3)
INSERT INTO Storage (stid, stzdm, stmc, posOrdersRewardProportion) VALUES (1, N'001', N'本店', NULL)
INSERT INTO PayTypeInfo (mpayid, mpayzdm, mpayname, mpaylbmc, mKeyChr, mKeyWord, mpayindex, FDeleted) VALUES (0, N'01', N'现金', N'现金', N'F1', 112, 0, 0)
INSERT INTO PayTypeInfo (mpayid, mpayzdm, mpayname, mpaylbmc, mKeyChr, mKeyWord, mpayindex, FDeleted) VALUES (5, N'05', N'银行卡', N'银行卡', N'F2', 113, 2, 0)
GO

-- t_TRServiceLog: calls to outside services, e.g. a shift whose NC order push failed (SysFunction.WriteTRServiceLog)
CREATE TABLE t_TRServiceLog (
    FID int IDENTITY(1,1) PRIMARY KEY,
    FKey nvarchar(50) NULL,
    FCode nvarchar(20) NULL,
    FRequest nvarchar(max) NULL,
    FResponse nvarchar(max) NULL,
    FStatus int NOT NULL DEFAULT (0),
    FDate datetime NULL
)
GO

-- t_PosHand: bills put aside with F11 and taken back with F12, the bill's tables as XML (frmMainWin A_SetDataHand/A_GetDataHand)
CREATE TABLE t_PosHand (
    FHandID int IDENTITY(1,1) PRIMARY KEY,
    FUserID int NOT NULL DEFAULT (0),
    FHandDate datetime NULL,
    FAmount decimal(18,2) NOT NULL DEFAULT (0),
    FMasterXml nvarchar(max) NULL,
    FDetailXml nvarchar(max) NULL
)
GO

-- pr_GetClassData: a shift's summary, one row per payment type with the shift's totals on each row
-- (SysPrint.GetPrinClassDocument58, frmSetClass)
CREATE PROCEDURE pr_GetClassData @ClassBillNo nvarchar(50)
AS
BEGIN
    SET NOCOUNT ON
    SELECT c.FClassBillNo, c.FClassName, h.hamc AS FHanderName, c.FDate_begin, c.FDate_End,
        (SELECT COUNT(*) FROM Pr_PosK k WHERE k.mClassID = c.KInterID) AS FBillCount,
        c.BeginBoxMoney,
        (SELECT ISNULL(SUM(s.mVIPSpareJe), 0) FROM VIP_SpareJe s WHERE s.mHandlersID = c.FUserID
            AND s.mDate >= c.FDate_begin AND s.mDate <= ISNULL(c.FDate_End, GETDATE())) AS FVIPSpareAmount,
        (SELECT ISNULL(SUM(k.pAmount), 0) FROM Pr_PosK k WHERE k.mClassID = c.KInterID) AS FAmountTotal,
        (SELECT ISNULL(SUM(k.PRealAmount), 0) FROM Pr_PosK k WHERE k.mClassID = c.KInterID) AS FRealAmountTotal,
        (SELECT ISNULL(SUM(k.PDisAmount), 0) FROM Pr_PosK k WHERE k.mClassID = c.KInterID) AS FDisAmountTotal,
        (SELECT ISNULL(SUM(k.PReduceAmount), 0) FROM Pr_PosK k WHERE k.mClassID = c.KInterID) AS FReduceAmount,
        p.POS_PayID AS FPayID, t.mpayname, p.mPayAmount
    FROM Pr_PosClass c
    INNER JOIN (SELECT k.mClassID, y.POS_PayID, SUM(y.POS_PayJe) AS mPayAmount
        FROM Pr_PosPay y INNER JOIN Pr_PosK k ON y.MInterID = k.KInterID
        GROUP BY k.mClassID, y.POS_PayID) p ON p.mClassID = c.KInterID
    LEFT JOIN PayTypeInfo t ON t.mpayid = p.POS_PayID
    LEFT JOIN handlers h ON h.haID = c.FUserID
    WHERE c.FClassBillNo = @ClassBillNo
    ORDER BY p.POS_PayID
END
GO

-- pr_GetPOSPrinData: a saved bill for its receipt, one row per line with the bill's header on each row;
-- mPayList lists the payments as "名称:金额 " (SysPrint setPrinPort58/80, GetPrintDocument58/80, Report\PrinData_58/80.grf)
CREATE PROCEDURE pr_GetPOSPrinData @PBillNo nvarchar(50)
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @KInterID int, @MEntryID int, @mPayList nvarchar(500)
    SELECT @KInterID = KInterID FROM Pr_PosK WHERE PBillNo = @PBillNo
    SET @mPayList = N''
    SELECT @MEntryID = MIN(MEntryID) FROM Pr_PosPay WHERE MInterID = @KInterID
    WHILE @MEntryID IS NOT NULL
    BEGIN
        SELECT @mPayList = @mPayList + ISNULL(t.mpayname, N'') + N':' + CONVERT(nvarchar(20), y.POS_PayJe) + N' '
        FROM Pr_PosPay y LEFT JOIN PayTypeInfo t ON t.mpayid = y.POS_PayID WHERE y.MEntryID = @MEntryID
        SELECT @MEntryID = MIN(MEntryID) FROM Pr_PosPay WHERE MInterID = @KInterID AND MEntryID > @MEntryID
    END
    SELECT k.PBillNo, h.hazdm, h.hamc, e.emzdm, e.emmc, k.PPosTime AS PPOSTime,
        (SELECT CAST(SUM(x.mFQty) AS float) FROM Pr_PosMx x WHERE x.MInterID = k.KInterID) AS mFPacks,
        k.PRealAmount, k.PDisAmount, k.PPayAmount, k.PChangeAmount, @mPayList AS mPayList,
        v.CardNo, k.VIP_Integral, v.mSpareFs, v.mSpareJe,
        m.mEntryNO, m.mFName, m.mUnitName AS UnitName, m.ggxh AS mggxh, m.mFCode, m.mFNumber, m.mFQty, m.mFPrice,
        m.mFActualPrice, m.mFActualAmount, m.mFAmount - m.mFActualAmount AS mFAllDisAmt
    FROM Pr_PosK k
    INNER JOIN Pr_PosMx m ON m.MInterID = k.KInterID
    LEFT JOIN handlers h ON h.haID = k.mczyID
    LEFT JOIN Employee e ON e.EmID = k.mywyID
    LEFT JOIN VIP_UserInfo v ON v.VIP_InterID = k.mVIP_ID
    WHERE k.PBillNo = @PBillNo
    ORDER BY m.mEntryNO
END
GO

-- pr_GetLargessSome: member promotions (types 90/91) over the bill's lines in t_FL_LargessSome (SysLargessMade.SetLargessSome):
-- for a member, mFLgFlag = 1 and mFRealAmt = the lowest amount of the line under those promotions; nothing for a non-member
CREATE PROCEDURE pr_GetLargessSome @StockID int, @VipID int
AS
BEGIN
    SET NOCOUNT ON
    IF @VipID <= 0 RETURN
    SELECT s.mEntryNO, MIN(CASE WHEN a.PLtype = 90 THEN s.mFQty * b.mFPrice ELSE s.mFAmount * a.PLDiscount END) AS mFRealAmt INTO #m
    FROM t_FL_LargessSome s INNER JOIN Pr_LargessMx b ON b.MFitemID = s.mFItemID INNER JOIN Pr_LargessK a ON a.KInterID = b.MInterID
    WHERE s.mFDataType = 1 AND a.PLtype IN (90, 91) AND a.PLstate = 1 AND a.PLKshbz = 1 AND a.PLstID = @StockID
        AND a.BeginDate <= GETDATE() AND GETDATE() <= a.EndDate
    GROUP BY s.mEntryNO
    UPDATE t_FL_LargessSome SET mFLgFlag = 1, mFRealAmt = m.mFRealAmt FROM t_FL_LargessSome s INNER JOIN #m m ON m.mEntryNO = s.mEntryNO
END
GO

-- pr_GetLargessSome1: types 90 (a member's whole line at the member price) and 1 (scanned gift goods at the gift price, as many
-- as the bought goods give, first lines first) over t_FL_LargessSome: mFLgFlag = 1, mFLgQty, mFLgPrice (SysLargessMade.SetLargessSome1)
CREATE PROCEDURE pr_GetLargessSome1 @StockID int, @VipID int
AS
BEGIN
    SET NOCOUNT ON
    SELECT a.KInterID, a.PLtype, b.MFitemID, b.mFQty, b.mFPrice, b.mFGiftFlag INTO #p
    FROM Pr_LargessK a INNER JOIN Pr_LargessMx b ON b.MInterID = a.KInterID
    WHERE (a.PLtype = 1 OR a.PLtype = 90 AND @VipID > 0) AND a.PLstate = 1 AND a.PLKshbz = 1 AND a.PLstID = @StockID
        AND a.BeginDate <= GETDATE() AND GETDATE() <= a.EndDate
    UPDATE t_FL_LargessSome SET mFLgFlag = 1, mFLgQty = s.mFQty, mFLgPrice = p.mFPrice
    FROM t_FL_LargessSome s INNER JOIN #p p ON p.MFitemID = s.mFItemID
    WHERE s.mFDataType = 1 AND p.PLtype = 90
    SELECT p.KInterID, MIN(FLOOR(ISNULL((SELECT SUM(s.mFQty) FROM t_FL_LargessSome s WHERE s.mFItemID = p.MFitemID AND s.mFDataType = 1), 0) / p.mFQty)) AS FSets
    INTO #k FROM #p p WHERE p.PLtype = 1 AND p.mFGiftFlag = 0 AND p.mFQty > 0 GROUP BY p.KInterID
    SELECT s.mEntryNO, k.FSets * p.mFQty - ISNULL((SELECT SUM(e.mFQty) FROM t_FL_LargessSome e
            WHERE e.mFItemID = s.mFItemID AND e.mFDataType = 1 AND e.mEntryNO < s.mEntryNO), 0) AS FLeft, s.mFQty, p.mFPrice INTO #g
    FROM t_FL_LargessSome s INNER JOIN #p p ON p.MFitemID = s.mFItemID AND p.PLtype = 1 AND p.mFGiftFlag = 1 INNER JOIN #k k ON k.KInterID = p.KInterID
    WHERE s.mFDataType = 1
    UPDATE t_FL_LargessSome SET mFLgFlag = 1, mFLgQty = CASE WHEN g.FLeft < g.mFQty THEN g.FLeft ELSE g.mFQty END, mFLgPrice = g.mFPrice
    FROM t_FL_LargessSome s INNER JOIN #g g ON g.mEntryNO = s.mEntryNO WHERE g.FLeft > 0
END
GO

-- pr_GetLargessSome2: gift promotions (types 0/1/2) over the bill's goods in t_FL_LargessMade: t_FL_LargessSets gets one row per
-- gift item earned, FLgBillID = the promotion, mFQty = sets × the item's mFQty (SysLargessMade.SetLargessMade, frmMainWin.A_SetLargess)
CREATE PROCEDURE pr_GetLargessSome2 @VipID int, @StockID int
AS
BEGIN
    SET NOCOUNT ON
    DELETE FROM t_FL_LargessSets
    SELECT a.KInterID, MIN(FLOOR(ISNULL((SELECT SUM(m.mFQty) FROM t_FL_LargessMade m WHERE m.mFItemID = b.MFitemID AND m.mFDataType = 1), 0) / b.mFQty)) AS FSets
    INTO #k FROM Pr_LargessK a INNER JOIN Pr_LargessMx b ON b.MInterID = a.KInterID
    WHERE a.PLtype IN (0, 1, 2) AND b.mFGiftFlag = 0 AND b.mFQty > 0 AND a.PLstate = 1 AND a.PLKshbz = 1 AND a.PLstID = @StockID
        AND a.BeginDate <= GETDATE() AND GETDATE() <= a.EndDate
    GROUP BY a.KInterID
    INSERT INTO t_FL_LargessSets (FLgBillID, mFItemID, mFQty)
    SELECT k.KInterID, b.MFitemID, k.FSets * b.mFQty FROM #k k INNER JOIN Pr_LargessMx b ON b.MInterID = k.KInterID
    WHERE b.mFGiftFlag = 1 AND k.FSets > 0
END
GO

-- pr_GetLargessSome4: type 4 "buy mFQty, one more free" over t_FL_LargessSome: the free quantity mFQty of each line (last lines first)
-- (SysLargessMade.GetLargessSome4)
CREATE PROCEDURE pr_GetLargessSome4 @StockID int, @VipID int
AS
BEGIN
    SET NOCOUNT ON
    SELECT s.mEntryNO, s.mFQty, FLOOR((SELECT SUM(e.mFQty) FROM t_FL_LargessSome e WHERE e.mFItemID = s.mFItemID AND e.mFDataType = 1) / (b.mFQty + 1))
        - ISNULL((SELECT SUM(e.mFQty) FROM t_FL_LargessSome e WHERE e.mFItemID = s.mFItemID AND e.mFDataType = 1 AND e.mEntryNO > s.mEntryNO), 0) AS FFree INTO #f
    FROM t_FL_LargessSome s INNER JOIN Pr_LargessMx b ON b.MFitemID = s.mFItemID INNER JOIN Pr_LargessK a ON a.KInterID = b.MInterID
    WHERE s.mFDataType = 1 AND a.PLtype = 4 AND b.mFQty > 0 AND a.PLstate = 1 AND a.PLKshbz = 1 AND a.PLstID = @StockID
        AND a.BeginDate <= GETDATE() AND GETDATE() <= a.EndDate
    SELECT mEntryNO, CASE WHEN FFree < mFQty THEN FFree ELSE mFQty END AS mFQty FROM #f WHERE FFree > 0 ORDER BY mEntryNO
END
GO

-- pr_GetLargessPack: type 93 bundles of the sale @BatchID (Pr_LargessMx.mFTmp_*, t_FL_LargessSome written by SysLargessMade.SetLargessPack).
-- Per bundled line: its bundled quantity at the bundle price (mFLgFlag = 1); per line bundled only in part, first a row
-- mEntryNO = 0, bSourceEntryID = the line with the rest at the line's own price (mFLgFlag = 0), which the caller splits off
CREATE PROCEDURE pr_GetLargessPack @BatchID int
AS
BEGIN
    SET NOCOUNT ON
    SELECT a.KInterID, MIN(FLOOR(CASE WHEN b.mFTmp_mFInterID = @BatchID THEN b.mFTmp_mFQty ELSE 0 END / b.mFQty)) AS FSets INTO #k
    FROM Pr_LargessK a INNER JOIN Pr_LargessMx b ON b.MInterID = a.KInterID
    WHERE a.PLtype = 93 AND b.mFQty > 0 AND a.PLstate = 1 AND a.PLKshbz = 1 AND a.BeginDate <= GETDATE() AND GETDATE() <= a.EndDate
    GROUP BY a.KInterID
    SELECT s.mEntryNO, s.mFQty, k.KInterID, b.mFPrice, k.FSets * b.mFQty - ISNULL((SELECT SUM(e.mFQty) FROM t_FL_LargessSome e
            WHERE e.mFInterID = @BatchID AND e.mFItemID = s.mFItemID AND e.mEntryNO < s.mEntryNO), 0) AS FLeft INTO #g
    FROM t_FL_LargessSome s INNER JOIN Pr_LargessMx b ON b.MFitemID = s.mFItemID INNER JOIN #k k ON k.KInterID = b.MInterID
    WHERE s.mFInterID = @BatchID AND k.FSets > 0
    SELECT 0 AS mEntryNO, mEntryNO AS bSourceEntryID, mFQty - FLeft AS mFQty, 0 AS mFLgFlag, 0 AS mFLgPrice, 0 AS FLgBillID
    FROM #g WHERE FLeft > 0 AND FLeft < mFQty
    UNION ALL
    SELECT mEntryNO, mEntryNO, CASE WHEN FLeft < mFQty THEN FLeft ELSE mFQty END, 1, mFPrice, KInterID FROM #g WHERE FLeft > 0
    ORDER BY mFLgFlag, bSourceEntryID
END
GO
