-- Head office database (总部库), loaded after db/schema.sql: the head office holds the same master data
-- as the stores (goods, prices, cashiers, members, pay types, promotions; frmDataExchange brings them
-- down) and, below, its own tables and the procedures that answer the calls of RmoWebService and of the
-- NC middleware / shift API stand-ins (stubs/HeadOffice). Served by stubs/SqlServer --http.

-- Uploads of the stores (FcInterfaces.upClassAndMoneyData): pay-type accounts, shifts, deposit slips
DROP TABLE Pr_PosClass
DROP TABLE t_PosDeposit
DROP TABLE t_PosDepositMaster
GO
CREATE TABLE t_PosAccount (
    FID int IDENTITY(1,1) PRIMARY KEY,
    FStockID int NOT NULL DEFAULT (0),
    FPayID int NOT NULL DEFAULT (0),
    FPay nvarchar(100) NULL,
    Fpj_jsfs nvarchar(50) NULL,
    Fbfyhzh nvarchar(500) NULL,
    FAmount decimal(18,2) NOT NULL DEFAULT (0),
    Fzy nvarchar(500) NULL
)
-- Shifts of all stores; a store keeps the head office's KInterID in its Pr_PosClass.FHeaQ_InterID.
-- invoiceNo is the NC sales order made for the shift, ncStatus 0 none / 1 being made / 2 made.
CREATE TABLE Pr_PosClass (
    KInterID int IDENTITY(1,1) PRIMARY KEY,
    FClassBillNo nvarchar(50) NULL,
    FClassName nvarchar(50) NULL,
    FUserID int NOT NULL DEFAULT (0),
    FStockID int NOT NULL DEFAULT (0),
    FDate_begin datetime NULL,
    FDate_End datetime NULL,
    BeginBoxMoney decimal(18,2) NOT NULL DEFAULT (0),
    FBillCount int NOT NULL DEFAULT (0),
    FOffWorkFlag int NOT NULL DEFAULT (0),
    FBillcode nvarchar(50) NULL,
    FCheckAmount decimal(18,2) NOT NULL DEFAULT (0),
    FCheckNumber nvarchar(50) NULL,
    ncStatus int NOT NULL DEFAULT (0),
    invoiceNo nvarchar(50) NULL
)
-- Deposit slips: FInterID is the store's KInterID; FReceiveID the NC receipt (t_NC_Receive) made of it
CREATE TABLE t_PosDeposit (
    KInterID int IDENTITY(1,1) PRIMARY KEY,
    FInterID int NOT NULL DEFAULT (0),
    FBillNo nvarchar(50) NULL,
    FStockID int NOT NULL DEFAULT (0),
    FUserID int NOT NULL DEFAULT (0),
    FDate datetime NULL,
    FAmount decimal(18,2) NOT NULL DEFAULT (0),
    FCheckNumber nvarchar(50) NULL,
    FReceiveID int NOT NULL DEFAULT (0)
)
CREATE TABLE t_PosDepositMaster (
    FID int IDENTITY(1,1) PRIMARY KEY,
    FInterID int NOT NULL DEFAULT (0),
    MEntryID int NOT NULL DEFAULT (0),
    MInterID int NOT NULL DEFAULT (0),
    FEntryNo int NOT NULL DEFAULT (0),
    FPayID int NOT NULL DEFAULT (0),
    FAmount decimal(18,2) NOT NULL DEFAULT (0),
    FRemark nvarchar(500) NULL,
    FExplanation nvarchar(500) NULL
)
GO

-- NC interface settings of each store (NccController.SaveInterfaceToSvr); t_NC_Parameter has one column
-- per parameter code (t_FC_Interface FDataType 1 FCode)
CREATE TABLE t_NC_Interface (
    FItemID int IDENTITY(1,1) PRIMARY KEY,
    FStockID int NOT NULL DEFAULT (0),
    FDataType int NOT NULL DEFAULT (0),
    FPayID int NOT NULL DEFAULT (0),
    FCode nvarchar(50) NULL,
    FName nvarchar(100) NULL,
    FVales nvarchar(500) NULL,
    FExplanation nvarchar(500) NULL,
    FAmount decimal(18,2) NOT NULL DEFAULT (0),
    FRemark nvarchar(500) NULL,
    FChecked bit NOT NULL DEFAULT (0),
    FIsDetail bit NOT NULL DEFAULT (0)
)
CREATE TABLE t_NC_Parameter (
    FStockID int NOT NULL PRIMARY KEY,
    FOrgCode nvarchar(50) NULL,
    FDeptCode nvarchar(50) NULL
)
-- NC receipts (收款单) made of the deposit slips of a cashier (SetReceiveData)
CREATE TABLE t_NC_Receive (
    FBillID int IDENTITY(1,1) PRIMARY KEY,
    FStockID int NOT NULL DEFAULT (0),
    FUserID int NOT NULL DEFAULT (0),
    FIdentify nvarchar(50) NULL,
    FDataType int NOT NULL DEFAULT (0),
    FAmount decimal(18,2) NOT NULL DEFAULT (0),
    FDate datetime NULL
)
GO

-- Coupons issued to members (FVIP_ID = VIP_UserInfo.VIP_InterID, 0 = anyone): FCouponType 1 discount,
-- 2 voucher, 6 swap for the goods FGoodsNumber; usable for bills from FCouponLowAmount to FBillTLAmount;
-- FPassword encrypted as KSSecurity.Security.Encrypt; Fstatus 1 = used on bill FBillNo at Fsaletime
CREATE TABLE VIP_CouponSend (
    FCouSendID int IDENTITY(1,1) PRIMARY KEY,
    FCouSendNo nvarchar(50) NULL,
    FVIP_ID int NOT NULL DEFAULT (0),
    FCouponType int NOT NULL DEFAULT (2),
    FAmount1 decimal(18,2) NOT NULL DEFAULT (0),
    FCouponLowAmount decimal(18,2) NOT NULL DEFAULT (0),
    FBillTLAmount decimal(18,2) NOT NULL DEFAULT (999999),
    FPassword nvarchar(200) NULL,
    FGoodsNumber nvarchar(50) NULL,
    FBeginDate datetime NULL,
    FEndDate datetime NULL,
    FTimestamp nvarchar(50) NULL,
    Fstatus int NOT NULL DEFAULT (0),
    Fsaletime datetime NULL,
    FBillNo nvarchar(50) NULL
)
GO

-- RmoWebService.SetPosClass: registers a shift opened at a store (frmClassBegin); answers its KInterID here
CREATE PROCEDURE SetPosClass @FClassBillNo nvarchar(50), @FClassName nvarchar(50), @FUserID int, @FStockID int, @BeginBoxMoney decimal(18,2) AS
INSERT INTO Pr_PosClass (FClassBillNo, FClassName, FUserID, FStockID, FDate_begin, BeginBoxMoney) VALUES (@FClassBillNo, @FClassName, @FUserID, @FStockID, GETDATE(), @BeginBoxMoney)
SELECT SCOPE_IDENTITY() AS KInterID
GO

-- RmoWebService.GetMemberBalance: the member's balance row (FAmountStr is the encrypted balance)
CREATE PROCEDURE GetMemberBalance @memberId int AS
SELECT VIP_InterID, mSpareJe, FAmountStr, FVIP_Type FROM VIP_UserInfo WHERE VIP_InterID = @memberId AND CardState = 0
GO

-- RmoWebService.GetCouponWithdraw: an unused coupon, found by number, valid today for this member
CREATE PROCEDURE GetCouponWithdraw @memberId int, @couponNo nvarchar(50), @payAmt decimal(18,2), @billAmount decimal(18,2) AS
SELECT FCouponLowAmount, FBillTLAmount, FCouSendNo, FCouSendID, FPassword, FCouponType, FAmount1 FROM VIP_CouponSend
WHERE FCouSendNo = @couponNo AND Fstatus = 0 AND FVIP_ID IN (0, @memberId)
    AND ISNULL(FBeginDate, GETDATE()) <= GETDATE() AND ISNULL(FEndDate, GETDATE()) >= GETDATE()
GO

-- RmoWebService.GetCouponBudget: the member's usable coupons for the bill, largest first, as many as the
-- amount due takes; swap coupons only for goods on the bill (@goods = ",number,number,")
CREATE PROCEDURE GetCouponBudget @memberId int, @billNo nvarchar(50), @payAmt decimal(18,2), @realAmt decimal(18,2), @goods nvarchar(4000) AS
SELECT c.FCouSendID AS CouponID, c.FCouSendNo AS CouponNo, c.FAmount1 AS Amount, c.FCouponType AS FType, c.FTimestamp,
    ISNULL(c.FBeginDate, '2000-01-01') AS effect_date, ISNULL(c.FEndDate, '2099-12-31') AS exp_date, c.FCouponLowAmount AS start_amount, c.FGoodsNumber
INTO #c FROM VIP_CouponSend c INNER JOIN VIP_UserInfo u ON c.FVIP_ID = u.VIP_InterID
WHERE u.FMallMemberID = @memberId AND c.Fstatus = 0 AND c.FCouponLowAmount <= @realAmt AND c.FBillTLAmount >= @realAmt
    AND ISNULL(c.FBeginDate, GETDATE()) <= GETDATE() AND ISNULL(c.FEndDate, GETDATE()) >= GETDATE()
    AND (c.FCouponType <> 6 OR CHARINDEX(',' + c.FGoodsNumber + ',', @goods) > 0)
SELECT * FROM #c a
WHERE (SELECT SUM(b.Amount) FROM #c b WHERE b.Amount > a.Amount OR (b.Amount = a.Amount AND b.CouponID <= a.CouponID)) <= @realAmt
ORDER BY Amount DESC, CouponID
GO

-- RmoWebService.SetCouponBudget: writes off the coupons @ids (",id,id,") for the bill, all or none
CREATE PROCEDURE SetCouponBudget @memberId int, @billNo nvarchar(50), @ids nvarchar(4000), @count int AS
BEGIN TRAN
UPDATE VIP_CouponSend SET Fstatus = 1, Fsaletime = GETDATE(), FBillNo = @billNo
WHERE Fstatus = 0 AND CHARINDEX(',' + CAST(FCouSendID AS varchar(20)) + ',', @ids) > 0
IF @@ROWCOUNT = @count
BEGIN
    COMMIT TRAN
    SELECT @count AS FCount
END
ELSE
BEGIN
    ROLLBACK TRAN
    SELECT 0 AS FCount
END
GO

-- RmoWebService.SetReceiveData (NC5): makes an NC receipt of the cashier's uploaded deposit slips not yet
-- received; FBillID 0 with the reason in FMassge when there is none
CREATE PROCEDURE SetReceiveData @FUserID int, @FStockID int, @FIdentify nvarchar(50), @FDataType int AS
DECLARE @amount decimal(18,2), @id int
SELECT @amount = SUM(FAmount) FROM t_PosDeposit WHERE FStockID = @FStockID AND FUserID = @FUserID AND FReceiveID = 0
IF @amount IS NULL
BEGIN
    SELECT 0 AS FBillID, N'没有待提交的交款单。' AS FMassge
    RETURN
END
INSERT INTO t_NC_Receive (FStockID, FUserID, FIdentify, FDataType, FAmount, FDate) VALUES (@FStockID, @FUserID, @FIdentify, @FDataType, @amount, GETDATE())
SET @id = SCOPE_IDENTITY()
UPDATE t_PosDeposit SET FReceiveID = @id WHERE FStockID = @FStockID AND FUserID = @FUserID AND FReceiveID = 0
SELECT @id AS FBillID, N'交款单提交成功。' AS FMassge
GO

-- NC middleware (GALVOVIKService.PushNccOrder): makes the NC sales order of a shift, once; code 0 with
-- the order number in data
CREATE PROCEDURE PushNccOrder @BillNo nvarchar(50) AS
DECLARE @id int, @order nvarchar(50)
SELECT @id = KInterID, @order = ISNULL(invoiceNo, '') FROM Pr_PosClass WHERE FClassBillNo = @BillNo
IF @id IS NULL
    SELECT 1 AS code, N'班次不存在：' + @BillNo AS msg, NULL AS data
ELSE IF @order <> ''
    SELECT 1 AS code, N'系统中已经存在来源单据的销售订单 ' + @order AS msg, NULL AS data
ELSE
BEGIN
    SET @order = 'SO' + CONVERT(varchar(8), GETDATE(), 112) + RIGHT('00000' + CAST(@id AS varchar(10)), 5)
    UPDATE Pr_PosClass SET invoiceNo = @order, ncStatus = 2 WHERE KInterID = @id
    SELECT 0 AS code, N'' AS msg, @order AS data
END
GO

-- Shift API (TRLYService.GetPosClass): the shift's NC status
CREATE PROCEDURE GetPosClass @BillNo nvarchar(50) AS
IF EXISTS (SELECT 1 FROM Pr_PosClass WHERE FClassBillNo = @BillNo)
    SELECT TOP 1 0 AS code, N'' AS msg, ncStatus, ISNULL(invoiceNo, '') AS invoiceNo FROM Pr_PosClass WHERE FClassBillNo = @BillNo
ELSE
    SELECT 1 AS code, N'班次不存在：' + @BillNo AS msg, 0 AS ncStatus, N'' AS invoiceNo
GO
