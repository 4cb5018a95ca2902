// Stand-in for the rule evaluator BRIRITOR.Common.RuleEngine, an outside assembly that is not here:
// only the members that BRIRITOR.CysaRel.Forms calls. It holds the rule ids a session is given but
// evaluates no rule, so a session's run reports no finding.
using System;
using System.Collections.Generic;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.Common.RuleEngine.Model;

namespace BRIRITOR.Common.RuleEngine
{
    public static class RuleConfig
    {
        public static string RuleDefineTable { get; set; }

        public static bool IngoreUserId { get; set; }

        /// <summary>The rules' connection: no rule is evaluated, so none is kept.</summary>
        public static void SetDbConnection(IDataHelper dbHelper)
        {
        }

        public static void Clear()
        {
        }

        public static void RemoveRule(List<string> ruleNames, List<string> ruleIds)
        {
        }
    }

    public class KnowledgeBase
    {
        private readonly List<string> m_RuleIds = new List<string>();

        public void AddRuleId(string ruleId)
        {
            m_RuleIds.Add(ruleId);
        }

        public KnowledgeSession CreateSession()
        {
            return new KnowledgeSession(m_RuleIds);
        }
    }

    public class KnowledgeSession
    {
        internal KnowledgeSession(List<string> ruleIds)
        {
            RuleCollection = new List<string>(ruleIds);
        }

        public List<string> RuleCollection { get; private set; }

        public object Tag { get; set; }

        public List<MRuleResult> Execute(byte[] reportXml, object inParams, object outParams)
        {
            return new List<MRuleResult>();
        }
    }

    public class RuleEngineException : ExceptionAbstrac
    {
        public RuleEngineException(string message, ExceptionType type)
            : base(message, type)
        {
        }

        public object Owner { get; set; }

        public MRuleResult Result { get; set; }
    }
}

namespace BRIRITOR.Common.RuleEngine.Model
{
    public class MConclusionResult
    {
        public int Index { get; set; }
        public string KeyWord { get; set; }
        public string Message { get; set; }
        public object ReturnValue { get; set; }
    }

    public class MRuleResult : MConclusionResult
    {
        public MRuleResult(bool hasItems)
        {
            if (hasItems) Items = new List<MConclusionResult>();
        }

        public List<MConclusionResult> Items { get; set; }
    }
}
