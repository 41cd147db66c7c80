/*
 * Row structs whose public field names double as column names for the reflection-based reads and
 * inserts.
 */
using System;

namespace APS.Objects.Tables
{
    public struct TransactionData
    {
        public int Id;
        public int BillingType;
        public int BatchStatus;
        public int TransactionType;
        public DateTime ServiceDate;
    }

    public struct MCOLServiceData
    {
        public int TransactionId;
    }
}
