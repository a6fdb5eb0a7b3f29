using System;
using System.Collections.Generic;
using CustomLogging;

namespace ConsoleAppExample
{
    /// <summary>
    /// Console demo: times each customer with PerfLogger and sends any failure to SuperLogger with
    /// the customer id that was being processed.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            List<int> listOfCustomers;
            // Declared outside the try so the catch can still report the customer that was being
            // processed when the exception escaped.
            int currCustId = 0;

            // generate a list of customers to process

            listOfCustomers = new List<int>();

            listOfCustomers.Add(23);
            listOfCustomers.Add(64);
            listOfCustomers.Add(90);
            listOfCustomers.Add(101);

            // A single outer try means the first failure ends the loop; its timer is still stopped.
            try // outer try block in your component
            {
                SuperLogger.WriteLog("Just because....");

                foreach (int custId in listOfCustomers)
                {
                    Dictionary<string, object> timerInfo = new Dictionary<string, object>();
                    timerInfo.Add("CustomerID", custId);
                //
                // *** START PERFLOGGER
                //
                PerfLogger perfLogger = new PerfLogger("SuperLoggerCustomerProcess", timerInfo);
                try
                {
                    currCustId = custId;

                    // make purchases... do important business stuff...

                    string makePurchasesResult = MakePurchases(currCustId);
                    // For customer 101 this throws a StoredProcException, which skips the sleep below.
                    string storedProcResults = DoReallyComplicatedStuff(currCustId);

                    System.Threading.Thread.Sleep(1000);
                }
                finally
                {
                //
                // *** END PERFLOGGER
                //
                    perfLogger.Stop();
                }
                } // end of foreach over customers
                
            } // end of outer try block in your component
            catch (System.Exception ex)
            {
                // This key is "CustomerId", while the timer data uses "CustomerID", so the two
                // entries are not spelled the same in the log.
                Dictionary<string, object> perfData = new Dictionary<string, object>();
                perfData.Add("CustomerId", currCustId);

                SuperLogger.WriteLog(
                    ex,
                    SuperLoggingCategory.Error,
                    perfData);

            } // outer catch

        } // end of Main

        static string DoReallyComplicatedStuff(int currCustId)
        {
            // Any exception raised here, including the simulated one, leaves this method wrapped
            // as a StoredProcException, with the original kept as its inner exception.
            try // with inner try block in here
                {
                    // when you throw exceptions like this include whatever
                    // information will be helpful to you when you look at
                    // the log later for trouble-shooting
                    if (currCustId == 101)
                    {
                        throw new System.ApplicationException("The database would have failed here....");
                    }

                    return "all good";

                } // end of inner try block
            catch (System.Exception ex)
            {
                // Use EXCEPTION HEADERS so you know where to look
                // for all of your log information!

                // <<CATEGORY>> (PROCESS)  [ERROR STATE IN WORDS]

                throw new CustomLogging.CustomExceptions.StoredProcException(
                        "Stored proc failed for some reason...",
                        "yourStoredProcName", 
                        String.Format("param1={0}", currCustId.ToString(System.Globalization.CultureInfo.InvariantCulture)),
                        ex);
            } // end of inner catch

        } // end of DoReallyComplicatedStuff

		///*** (sample method) ***
		static string MakePurchases(int customerId) { return "here is the purchase list"; }

    } // end of Program
}
