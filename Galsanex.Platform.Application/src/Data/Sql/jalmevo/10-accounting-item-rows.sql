-- The system accounting items a new installation needs: the code finds an item by its invoice line
-- item type (AccountingItem.App.GetByInvoiceLineItemType): a split contract's adjustment
-- (tuition.adjustment.split, LeadContract.PaymentSchedules), extended care's invoice lines
-- (extendedcare.fee, ExtendedCareBillingLineItem), a policy's processing charge (processing.fee,
-- PaymentPlan, PaymentPlanPolicy), a gift's or pledge's line (donation.gift, donation.pledge,
-- Donation), and the Accounting Items screen makes none of the types it leaves out
-- (InvoiceLineItemTypeNoSystemPickList). One plain row for each of those types, titled as
-- InvoiceLineItemTypePickList names it: a system item (neither edited nor deleted there), the
-- type's default, active. A school adds its own items under them in the Accounting Items screen.
-- Batches are separated by GO.

INSERT INTO [dbo].[tw_AccountingItem] ([AccountingItemID], [ParentAccountingItemID], [InvoiceLineItemType], [DefaultAccountingClassID], [Title], [Description], [IsSystem], [Default], [Active], [Created], [CreatedBy], [Modified], [ModifiedBy], [TitleFull], [AccountingTitle])
VALUES ('A5B0C1D2-0000-4000-8000-000000000701', NULL, N'tuition.fee.with.first.payment', NULL, N'Tuition Fee with First Payment', N'', 1, 1, 1, GETDATE(), NULL, GETDATE(), NULL, N'Tuition Fee with First Payment', N''),
       ('A5B0C1D2-0000-4000-8000-000000000702', NULL, N'tuition.discount.scholarship', NULL, N'Scholarship', N'', 1, 1, 1, GETDATE(), NULL, GETDATE(), NULL, N'Scholarship', N''),
       ('A5B0C1D2-0000-4000-8000-000000000703', NULL, N'tuition.adjustment.split', NULL, N'Tuition Split Adjustment', N'', 1, 1, 1, GETDATE(), NULL, GETDATE(), NULL, N'Tuition Split Adjustment', N''),
       ('A5B0C1D2-0000-4000-8000-000000000704', NULL, N'donation.gift', NULL, N'Gift', N'', 1, 1, 1, GETDATE(), NULL, GETDATE(), NULL, N'Gift', N''),
       ('A5B0C1D2-0000-4000-8000-000000000705', NULL, N'donation.pledge', NULL, N'Pledge', N'', 1, 1, 1, GETDATE(), NULL, GETDATE(), NULL, N'Pledge', N''),
       ('A5B0C1D2-0000-4000-8000-000000000706', NULL, N'donation.recur.gift', NULL, N'Recur Gift', N'', 1, 1, 1, GETDATE(), NULL, GETDATE(), NULL, N'Recur Gift', N''),
       ('A5B0C1D2-0000-4000-8000-000000000707', NULL, N'invoice.adjustment', NULL, N'Adjustment', N'', 1, 1, 1, GETDATE(), NULL, GETDATE(), NULL, N'Adjustment', N''),
       ('A5B0C1D2-0000-4000-8000-000000000708', NULL, N'miscellaneous', NULL, N'Miscellaneous', N'', 1, 1, 1, GETDATE(), NULL, GETDATE(), NULL, N'Miscellaneous', N''),
       ('A5B0C1D2-0000-4000-8000-000000000709', NULL, N'extendedcare.fee', NULL, N'Extended Care Fee', N'', 1, 1, 1, GETDATE(), NULL, GETDATE(), NULL, N'Extended Care Fee', N''),
       ('A5B0C1D2-0000-4000-8000-000000000710', NULL, N'processing.fee', NULL, N'Processing Fee', N'', 1, 1, 1, GETDATE(), NULL, GETDATE(), NULL, N'Processing Fee', N'');
GO
