CREATE TABLE [Transaction] (Id INTEGER, BillingType INTEGER, BatchStatus INTEGER, TransactionType INTEGER, ServiceDate TEXT);
CREATE TABLE [MCOLService] (TransactionId INTEGER);
