/*
 * Runs a SQL script against the business database of an app config. The script is cut into batches
 * at each ";/". A batch containing "##RJSPECIAL##" is first rewritten for the configured database
 * type by BReadSpecialScript, then split further into marked segments. Every other batch runs as
 * one command in its own transaction through BizDBHelper.
 */
using BRIRITOR.ClientUpdate.Bll.Model;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility.RJEntity;
using System;
using System.Runtime.CompilerServices;

namespace BRIRITOR.ClientUpdate.Bll.ScriptUpdate
{
    internal class ScriptExecute
    {
        /// <summary>
        /// Supplies the database helper and database type used by every execution; it is set once
        /// in the constructor.
        /// </summary>
        private MAppConfig m_AppConfig;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ScriptExecute(MAppConfig appConfig)
        {
            m_AppConfig = appConfig;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExecuteSql(string mySql)
        {
            if (string.IsNullOrEmpty(mySql))
                return;

            // Batches run in script order, each in its own ExecuteInTransaction call, so a script
            // of three batches opens three transactions.
            string[] myCollection = SplitByScriptBatch(mySql);

            for (int i = 0; i < myCollection.Length; i++)
            {
                if (myCollection[i].Contains("##RJSPECIAL##"))
                {
                    ExecuteSqlByDbType(myCollection[i]);
                }
                else
                {
                    m_AppConfig.BizDBHelper.ExecuteInTransaction(delegate(EntityExecute myEntity)
                    {
                        myEntity.DbHelper.ExecuteCommand(myCollection[i]);
                    });
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string[] SplitByScriptBatch(string mySql)
        {
            // With the newline appended, "A;/;/B" splits into "A" and "B\n"; RemoveEmptyEntries
            // drops the empty text between the adjacent separators.
            mySql += "\n";

            string[] myCollection = mySql.Split(new string[] { @";/" }, StringSplitOptions.RemoveEmptyEntries);

            return myCollection;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExecuteSqlByDbType(string mySql)
        {
            if (string.IsNullOrEmpty(mySql))
                return;

            // The rewritten text can come back empty, and then nothing runs.
            string myText = BReadSpecialScript.FormatExecuteSql(mySql, m_AppConfig.BizDBType);
            if (string.IsNullOrEmpty(myText))
                return;

            // Each pass cuts out the text between the next pair of markers, runs it alone, and
            // removes both markers with it. An unpaired marker ends the loop and stays in the
            // remaining text.
            while (myText.Contains(BReadSpecialScript.SPLIT_SPECIAL))
            {
                int index = myText.IndexOf(BReadSpecialScript.SPLIT_SPECIAL);
                if (index == -1)
                {
                    break;
                }

                // Searching resumes 9 characters past the first marker. For example, index 10 and
                // second 30 give an 11-character segment from position 19, and the Remove call
                // takes out positions 10 through 38.
                int second = myText.IndexOf(BReadSpecialScript.SPLIT_SPECIAL, index + 9);
                if (second == -1)
                {
                    break;
                }

                string mySpecial = myText.Substring(index + 9, second - index - 9);

                myText = myText.Remove(index, second - index + 9);

                // A failing segment is ignored, and the loop goes on with the next pair.
                try
                {
                    m_AppConfig.BizDBHelper.ExecuteInTransaction(delegate(EntityExecute myEntity)
                    {
                        myEntity.DbHelper.ExecuteCommand(mySpecial);
                    });
                }
                catch
                {

                }

            }//end while

            // Whatever remains after all pairs are removed runs last in one transaction, and its
            // failures are not caught here.
            m_AppConfig.BizDBHelper.ExecuteInTransaction(delegate(EntityExecute myEntity)
            {
                myEntity.DbHelper.ExecuteCommand(myText);
            });
        }


    }
}
