/*
 * Named values for transaction billing type, batch status and transaction type.
 */
namespace APS.Objects
{
    public enum TransactionBillingType
    {
        BulkBilling,
        MedicarePaperClaimBulkBilling
    }

    public enum TransactionBatchStatus
    {
        None
    }

    public enum DbTransactionType
    {
        PrivateConsultation
    }
}
