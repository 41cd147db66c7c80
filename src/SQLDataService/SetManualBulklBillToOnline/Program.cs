/*
 * Scans every transaction row for unbatched bulk-billed private consultations with a service date
 * later than a cut-off about two years back, and gathers their ids in a set. It then reads the
 * transaction ids already present in the MCOL service table and appends a row for each gathered id
 * not among them, so a rerun adds only the missing ones. Every console message carries a
 * timestamp, and the final message and any unhandled exception both wait for ENTER.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;

using APS.Objects;
using APS.Objects.ParadoxTables;
using APS.Objects.Tables;
using APS.Utilities;

namespace SetManualBulklBillToOnline
{
    class Program
    {
        static void Main(string[] args)
        {
            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionTrapper;

            var BillingTypes = new int[] {
                    (int)TransactionBillingType.BulkBilling,
                    (int)TransactionBillingType.MedicarePaperClaimBulkBilling
                };

            var ValidDbStatuses = new int[] {
                    (int)TransactionBatchStatus.None
                };

            var ValidTransactionTypes = new int[] {
                    (int)DbTransactionType.PrivateConsultation
                };

            var TwoYearsAgo = DateTime.Now.AddYears(-2);
            // The comparison below is strict, so a run at noon keeps only service dates later than
            // noon one day after the date two years earlier.
            var CutOffDate = TwoYearsAgo.AddDays(1);

			WriteConsoleLine("Opening database.");
			using (new DatabaseConnection())
			{
				HashSet<int> TransactionIds = new HashSet<int>();
				
                WriteConsoleLine("Finding unbatched bulk bills up to 2 years old.");
				using (var TransactionTable = new TransactionTable())
				{
                    // One record is reused for every row through the ref parameter, and the loop
                    // ends when ReadNextRow returns false.
                    TransactionData Transaction = new TransactionData();
					while (TransactionTable.ReadNextRow(ref Transaction))
					{
                        var BillingType = Transaction.BillingType;
                        var TransactionBatchStatus = Transaction.BatchStatus;
                        var TransactionType = Transaction.TransactionType;
                        DateTime ServiceDate = Transaction.ServiceDate;
						// A row must pass all four filters to be kept.
						if (ServiceDate > CutOffDate
                            && BillingTypes.Contains(BillingType)
                            && ValidDbStatuses.Contains(TransactionBatchStatus)
                            && ValidTransactionTypes.Contains(TransactionType))
						{
							TransactionIds.Add(Transaction.Id);
						}
					}
				}

                WriteConsoleLine("Reading the bulk bills that were already set to Medicare Online.");
				var MCOLServiceIds = MCOLServiceTable.Instance.ToList(null, true).Select(mc => mc.TransactionId);
				
                WriteConsoleLine("Setting the unbatched bulk bills that were not previously set to Medicare Online.");
				using (var MCOLServiceTable = new MCOLServiceTable())
                {
					foreach (var trn in TransactionIds.Distinct())
					{
						if (!MCOLServiceIds.Contains(trn))
						{
							// Only TransactionId is assigned before the row is appended.
							MCOLServiceData MCOLServiceRecord;
							MCOLServiceRecord.TransactionId = trn;
							MCOLServiceTable.AppendRow(MCOLServiceRecord);
						}
					}
				}					
			}
            WriteConsoleLine("Finished.", true);
        }

        static void WriteConsoleLine(string line, bool waitForInput = false)
        {
            // The prefix is the local time as year-to-second digits with no separators.
            Console.WriteLine($"{DateTime.Now:yyyyMMddHHmmss}: {line}");
            if (waitForInput)
            {
                WriteConsoleLine("Press ENTER to continue.");
                Console.ReadLine();
            }
        }
        static void UnhandledExceptionTrapper(object sender, UnhandledExceptionEventArgs e)
        {
            WriteConsoleLine(e.ExceptionObject.ToString(), true);
            // Exits with code 1 only after ENTER has been pressed.
            Environment.Exit(1);
        }
	}
}
