/*
 * Decides whether an entity's parameters match a set of conditions. A filter holds a list of
 * conditions and an enabled flag, and each condition can carry nested group conditions.
 * AddParamCondition appends a condition and returns it so that group items can be attached to it,
 * except for one reserved name, which switches the filter off instead. CheckFilter reads a value
 * from the entity's name or from a named property, applies one of four case-insensitive tests, and
 * then requires every group item to pass as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace dormeTro
{
    /// <summary>
    /// Правила пополнения информации для IFC объекта
    /// </summary>
    public class CIfcImpFilter
    {
        /// <summary>
        /// Starts true and is cleared either by SetDisabled or by AddParamCondition receiving the
        /// reserved disabling name.
        /// </summary>
        internal bool m_bEnabled;   // triggeted on
        internal List<CParamCondition> m_arrPConds; // где параметр

        public CIfcImpFilter()
        {
            m_bEnabled = true;
            m_arrPConds = new List<CParamCondition>();
        }

        // списки свойств, в которых должен находиться объект, чтобы правило срабатывало
        public CParamCondition AddParamCondition(String strParamName, String strParamValue, String strParamCond)
        {
            // A condition with this reserved name is not stored; it only disables the filter, and
            // the method returns null, so callers must check the result before adding group items
            // to it.
            if (strParamName == "IFC_CLASS_DISABLED_PARAM")
            {
                this.m_bEnabled = false;
                return null;
            }
            else
            {
                this.m_arrPConds.Add(new CParamCondition(strParamName, strParamValue, strParamCond));
                // Returns the instance just added, which lets the caller attach group items to it.
                return this.m_arrPConds.Last<CParamCondition>();
            }
        }

        public void SetDisabled()
        {
            this.m_bEnabled = false;
        }
    }

    /// <summary>
    /// Условие на свойства для правила пополнения информации по IFC
    /// или для опускания объекта в IFC
    /// </summary>
    public class CParamCondition
    {
        internal String m_strParamName; // имя параметра, где следует обнаружить
        internal String m_strValue;     //  значение
        internal String m_strCond;      // условие 
        /// <summary>
        /// CheckFilter combines these with AND: it returns false as soon as one of them fails.
        /// </summary>
        internal List<CParamCondition> m_groupItems; // перечисление условий, если используется Или или И между свойствами

        public CParamCondition(String strParamName, String strParamValue, String strParamCond)
        {
            m_strParamName = strParamName;
            m_strValue = strParamValue;
            m_strCond = strParamCond;
            m_groupItems = new List<CParamCondition>();
        }
        public void AddGoupItem(string strParamName, String strParamValue, String strParamCond)
        {
            m_groupItems.Add(new CParamCondition(strParamName, strParamValue, strParamCond));
        }

        public Boolean CheckFilter(ManagedEntityParams entityParams)
        {
            // A null or empty parameter name makes the condition pass without its group items
            // being checked.
            if (string.IsNullOrEmpty(m_strParamName))
                return true;

            String strVal = null;
            // This reserved name selects the entity's own name instead of a property value.
            if (this.m_strParamName == "-ИМЯ ОБЪЕКТА-")
            {
                strVal = entityParams.name;
            }
            else
            {
                ManagedProperty prop = entityParams.propertySets.GetPropertyByName(m_strParamName);
                if (prop != null)
                    strVal = prop.nominalValue;
            }
            // A missing property fails every test, including "не содержит".
            if (strVal == null)
                return false;
            Boolean bRes = false;
            // Both sides are upper-cased before comparing, so "=" with "Wall" against "WALL"
            // passes. A condition string that is not recognised leaves bRes false, and the
            // condition fails.
            if (m_strCond == "определен")
                bRes = true;
            else if (m_strCond == "=" && strVal.ToUpper() == m_strValue.ToUpper())
                bRes = true;
            else if (m_strCond == "содержит" && strVal.ToUpper().IndexOf(m_strValue.ToUpper()) != -1)
                bRes = true;
            else if (m_strCond == "не содержит" && strVal.ToUpper().IndexOf(m_strValue.ToUpper()) == -1)
                bRes = true;

            if (!bRes)
                return false;
            // Each nested item must also pass, and the first one that fails returns false.
            foreach (CParamCondition pcond in m_groupItems)
            {
                if (!pcond.CheckFilter(entityParams))
                    return false;
            }

            return true;

        }
    }
}
