/*
 * Base class of the code generated for each macro. Every macro keyword is one of its public
 * methods, and most of them take parameterless delegates that run against the single estimate
 * object held in _sourceQN. Condition and adjustment delegates are evaluated once per detail:
 * before each evaluation, AssignDetail copies that detail's quantity, ID, name, type and labor,
 * material and plant flags into fields, which is how expressions such as _q*2 or _isLabor see the
 * current detail. The pool resolves IDs for ADD, REPLACE and GetQN. The ROUND family works either
 * on delegates or on the _quantity and _decimalvalue fields set inside DoRound.
 */
using System;
using System.Collections.Generic;
using EstimateMacro.Properties;

namespace EstimateMacro
{
    /// <summary>
    /// QN调整宏语句处理器
    /// </summary>
    public class QNAdjMacroHandler
    {
        /// <summary>
        /// 记录数值的临时变量
        /// </summary>
        protected double _q;
        /// <summary>
        /// 记录ID的临时变量
        /// </summary>
        protected string _id;
        /// <summary>
        /// 记录Name的临时变量
        /// </summary>
        protected string _name;
        /// <summary>
        /// 记录Type的临时变量
        /// </summary>
        protected string _type;
        /// <summary>
        /// 记录是否为Labor的临时变量
        /// </summary>
        private bool _isLabor;
        /// <summary>
        /// 记录是否为Material的临时变量
        /// </summary>
        private bool _isMaterial;
        /// <summary>
        /// 记录是否为Plant的临时变量
        /// </summary>
        private bool _isPlant;

        /// <summary>
        /// The source object's own quantity, which Q sets; reading it inside an expression gives
        /// the current value.
        /// </summary>
        protected double _Q
        {
            get { return this._sourceQN.Quantity; }
            set { this._sourceQN.Quantity = value; }
        }

        /// <summary>
        /// 套定义的原始的ITEM。
        /// </summary>
        protected IEstObject _sourceQN;
        protected EstimateObjectAdapter _qnAdapter;

        /// <summary>
        /// Adapter over _sourceQN, built on first use and reused afterwards; the cost properties
        /// read through it.
        /// </summary>
        public EstimateObjectAdapter _QN
        {
            get { if (null == _qnAdapter)
                  {
                      _qnAdapter = new EstimateObjectAdapter(_sourceQN);
                  }
                return _qnAdapter; }
            set { _qnAdapter = value; }
        }
        /// <summary>
        /// 需要用于用于计算的ITEM集合。当在基准ITEM之前存注了此语句时有效。
        /// </summary>
        protected IEstObject[] _qnsArray;
        protected EstimateObjetCollection _qns;
        /// <summary>
        /// Collection over _qnsArray, built on first use; a null array gives an empty collection.
        /// </summary>
        public EstimateObjetCollection _QNs
        {
            get
            {
                if (null == _qns)
                {
                    _qns = new EstimateObjetCollection(_qnsArray);
                }
                return _qns;
            }
            set { _qns = value; }

        }
        /// <summary>
        /// 可以Pool对象用于查询其他数据。
        /// </summary>
        protected IEstPool _pool;
        /// <summary>
        /// 界面传进来的参数。
        /// </summary>
        protected object[] _in;
        #region -- ADD --

        public void ADD(StringMacro id, QuantityAdjAction quantity)
        {
            // The detail comes from the pool by ID and is given the computed quantity before being
            // added; an unknown ID throws with the ID in the message.
            IEstDetail item = _pool.GetEstDetailByID(id());
            if (null == item)
            {
                throw new Exception(string.Format(Resource.CANT_FINE_OBJ, id()));
            }
            item.Quantity = quantity();
            if (null != item)
            {
                _sourceQN.AddDetail(item);
            }
        }
        #endregion

        #region -- replace --

        public void REPLACE(MacroCondition condition, StringMacro id, QuantityAdjAction quantity)
        {
            // The index loop checks the count on each pass. Each matching detail is replaced at
            // its position by a pool detail carrying the computed quantity, and id and quantity
            // are evaluated anew for each match while the fields describe the detail being
            // replaced.
            for (int i = 0; i < _sourceQN.Details.Count; i++)
            {
                this.AssignDetail(_sourceQN.Details[i]);
                if (condition())
                {
                    IEstDetail item = _pool.GetEstDetailByID(id());
                    if (null == item)
                    {
                        throw new Exception(string.Format(Resource.CANT_FINE_OBJ, id()));
                    }
                    item.Quantity = quantity();
                    _sourceQN.ReplaceDetail(_sourceQN.Details[i], item);
                }
            }
        }
        #endregion


        #region -- round --
        /// <summary>
        /// ROUND (double _quantity, int _decimalvalue) 使用的数值
        /// </summary>
        protected double _quantity;
        /// <summary>
        /// 保留位数
        /// </summary>
        protected int _decimalvalue;

        /// <summary>
        /// Used by DoRound bodies, which set _quantity and _decimalvalue just before calling one of
        /// these.
        /// </summary>
        protected double Round()
        {
            return this.ROUND(() => { return this._quantity; }, () => { return this._decimalvalue; });
        }
        protected double RoundUp()
        {
            return this.ROUNDUP(() => { return this._quantity; }, () => { return this._decimalvalue; });
        }
        protected double RoundDown()
        {
            return this.ROUNDDOWN(() => { return this._quantity; }, () => { return this._decimalvalue; });
        }
        /// <summary>
        /// Runs a delegate containing statements, so the ROUND rewrite can be used as an
        /// expression.
        /// </summary>
        public double DoRound(GetDoubleValue roundDel)
        {
            return roundDel();
        }
        /// <summary>
        /// Rounds half away from zero after converting to decimal: 2.345 with 2 decimals gives
        /// 2.35.
        /// </summary>
        public double ROUND(QuantityAdjAction quantity, MacroDecimals decimals)
        {
            double retval = quantity();
            int decim = decimals();
            if (decim >= 0)
            {
                return Decimal.ToDouble(decimal.Round(new decimal(retval), decim, MidpointRounding.AwayFromZero));
            }
            else
            {
                // For negative decimals the value is scaled down, rounded to one decimal and
                // scaled back. With -1 the factor is 0.1^2 = 0.01, so 1234 becomes 12.34, then
                // 12.3, then 1230, which rounds to tens.
                double baseValue = Math.Pow(0.1, -1 * decim + 1);
                return Decimal.ToDouble(decimal.Round(new decimal(baseValue * retval), 1, MidpointRounding.AwayFromZero)) / baseValue;
            }

        }
        /// <summary>
        /// Rounds toward zero by correcting the nearest rounding by one unit of 0.1^decimals. 2.346
        /// with 2 decimals rounds to 2.35, which is above the value, so 0.01 is taken off to give
        /// 2.34; -2.346 gives -2.34. quantity and decimals are called more than once, so each must
        /// return the same value every time.
        /// </summary>
        public double ROUNDDOWN(QuantityAdjAction quantity, MacroDecimals decimals)
        {
            double originValue = quantity();
            double roundValue = ROUND(quantity, decimals);
            // A value already on the grid, within 1E-11 of its rounding, is returned as rounded.
            if (Math.Abs(roundValue - originValue) < 1E-11)
            {
                return roundValue;
            }
            if (originValue >= 0 && roundValue > originValue)
            {
                return roundValue - Math.Pow(0.1, decimals());
            }
            else if (originValue < 0 && roundValue < originValue)
            {
                return roundValue + Math.Pow(0.1, decimals());
            }
            else
            {
                return roundValue;
            }

        }
        /// <summary>
        /// Rounds away from zero the same way. 2.341 with 2 decimals rounds to 2.34, which is below
        /// the value, so 0.01 is added to give 2.35. With -1 decimals, 1234 rounds to 1230 and 10
        /// is added to give 1240.
        /// </summary>
        public double ROUNDUP(QuantityAdjAction quantity, MacroDecimals decimals)
        {
            double originValue = quantity();
            double roundValue = ROUND(quantity, decimals);
            if (Math.Abs(roundValue - originValue) < 1E-11)
            {
                return roundValue;
            }
            if (originValue >= 0 && roundValue < originValue)
            {
                return roundValue + Math.Pow(0.1, decimals());
            }
            else if (originValue < 0 && roundValue > originValue)
            {
                return roundValue - Math.Pow(0.1, decimals());
            }
            else
            {
                return roundValue;
            }
        }
        #endregion

        #region -- mod --
        /// <summary>
        /// Sets the quantity of each detail whose condition holds to the adjustment's value; the
        /// adjustment can read the old quantity as _q.
        /// </summary>
        public void MOD(MacroCondition condition, QuantityAdjAction adj)
        {
            this.RecurveAllDetails(condition, adj);
        }
        #endregion

        #region del
        public void DEL(MacroCondition condition)
        {
            // Walks backwards so removing a detail does not shift the indexes still to be visited.
            for (int k = _sourceQN.Details.Count - 1; k >= 0; k--)
            {
                AssignDetail(_sourceQN.Details[k]);
                if (condition())
                {
                    _sourceQN.RemoveDetail(_sourceQN.Details[k]);
                }
            }
        }
        #endregion
        #region -- q --
        public void Q(QuantityAdjAction adj)
        {
            // Changes the source object's own Quantity, which scales its cost totals, not its
            // details.
            this._Q = adj();
        }
        #endregion

        #region -- qn --
        public void QN(QuantityAdjAction adj)
        {
            // Applies the adjustment to every detail: QN(_q*2) doubles each quantity.
            this.RecurveAllDetails(() => { return true; }, adj);
        }
        #endregion

        #region -- L --
        public void L(QuantityAdjAction adj)
        {
            // Only details flagged as labor are adjusted; M and P below do the same for material
            // and plant.
            this.RecurveAllDetails(() =>{ return this._isLabor;}, adj);
        }
        #endregion

        #region -- M --
        public void M(QuantityAdjAction adj)
        {
            this.RecurveAllDetails(() => { return this._isMaterial; }, adj);
        }
        #endregion

        #region -- P --
        public void P(QuantityAdjAction adj)
        {
            this.RecurveAllDetails(() => { return this._isPlant; }, adj);

        }
        #endregion

        #region --get qn-- published

        /// <summary>
        /// QN表，通过GetQN获得
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        protected EstimateObjectAdapter GetQN(string id)
        {
            // Returns a new adapter on each call, so operators applied to it edit the details of
            // the object found in the pool; an unknown ID throws.
            IEstObject item = _pool.GetEstObjectByID(id);
            if (null == item)
            {
                throw new Exception(string.Format(Resource.CANT_FINE_OBJ, id));
            }
            return new EstimateObjectAdapter(item);
        }
        #endregion

        #region --merge qns--
        /// <summary>
        /// 合并传进来的QN与源QN的LABOR,MATERIAL,PLANT
        /// </summary>
        /// <param name="qnitem">需要合并的QNITEM</param>
        public void MERG(IEstObject qnitem)
        {
            //合并，QN，与GetQN获得表的Detail
            //如果qn中没有GetQN表详细数据，那么添加一个新的detailQN，反之则将原有数据相加。
            if (null == qnitem)
            {
                return;
            }
            // Same ID merge as the adapter's + operator, but into _sourceQN: quantities of
            // matching IDs are added, and unmatched details of qnitem are added as they are.
            Dictionary<string, IEstDetail> dict = new Dictionary<string, IEstDetail>();
            foreach (IEstDetail d in _sourceQN.Details)
            {
                if (!dict.ContainsKey(d.ID))
                {
                    dict.Add(d.ID, d);
                }
            }
            IEstDetail item;
            foreach (IEstDetail d2 in qnitem.Details)
            {
                if (dict.ContainsKey(d2.ID))
                {
                    item = dict[d2.ID];
                    item.Quantity += d2.Quantity;
                }
                else
                {
                    dict.Add(d2.ID, d2);
                    _sourceQN.AddDetail(d2);

                }
            }

        }
        #endregion

        #region invoke macro method

        /// <summary>
        /// 调用mac(delegate (){//表达式}，返回值，外部不需要接受此值)
        /// </summary>
        /// <param name="action"></param>
        public void MAC(macroDelegate action)
        {
            // Runs the rewritten MAC body, whose inner keyword calls have already become handler
            // calls.
            action();
        }

        #endregion

        #region -- combine series --
        public double LCOST
        {
            // Read through the adapter, so the totals reflect the details and quantity at the
            // moment of reading.
            get { return _QN.LCOST; }
        }
        public double MCOST
        {
            get { return _QN.MCOST; }
        }
        public double PCOST
        {
            get {return _QN.PCOST;}
        }
        #endregion


        #region --将从IEstDetail中获取的数据转换为全局属性--
        /// <summary>
        /// 将IEstDetail对象中的数值赋值个保留字关键字变量
        /// </summary>
        /// <param name="estimate">需要赋值的IEstDetail</param>
        private void AssignDetail(IEstDetail estimate)
        {
            //在这里处理类型
            try
            {
                // Any exception while reading the detail is replaced by a keyword-not-found
                // message.
                this._q = estimate.Quantity;
                this._id = estimate.ID;
                this._name = estimate.Name;
                this._type = estimate.Type;
                this._isLabor = estimate.IsLabor;
                this._isMaterial = estimate.IsMaterial;
                this._isPlant = estimate.IsPlant;
            }
            catch (Exception)
            {
                throw new Exception(Resource.CANT_FIND_KEYWORD);

            }
        }
        #endregion

        /// <summary>
        /// Shared loop for MOD, QN, L, M and P: load the detail's fields, test the condition, then
        /// assign the adjusted quantity.
        /// </summary>
        public void RecurveAllDetails(MacroCondition condition, QuantityAdjAction adj)
        {
            foreach (IEstDetail estimate in _sourceQN.Details)
            {
                this.AssignDetail(estimate);
                if (condition())
                {
                    estimate.Quantity = adj();
                }
            }
        }

        /// <summary>
        /// C#的Round在中间值的时候并不会四舍五入，所以新建此函数用于实现四舍五入效果
        /// </summary>
        /// <param name="value"></param>
        /// <param name="decimals"></param>
        /// <returns></returns>
        private double ChinaRound(double value, int decimals)
        {

            // Rounds half away from zero, first adding half a unit to negatives: -2.345 with 2
            // decimals becomes -2.34 after 0.005 is added.
            if (value < 0)
            {

                return Math.Round(value + (5 / Math.Pow(10, decimals + 1)), decimals, MidpointRounding.AwayFromZero);

            }

            else
            {

                return Math.Round(value, decimals, MidpointRounding.AwayFromZero);


            }
        }
        
        /// <summary>
        /// 在只有一个招标工程对象(qn)时调用此接口
        /// </summary>
        /// <param name="qn">招标工程对象</param>
        /// <param name="parms">输入参数</param>
        /// <param name="pool">数据池</param>
        public virtual void Execute(IEstObject qn, object[] parms, IEstPool pool)
        {

        }
        /// <summary>
        /// 在存在多个招标工程对象(qns)时调用此接口, qn必须再qns中
        /// </summary>
        /// <param name="qn">招标工程对象</param>
        /// <param name="qns">参考招标工程集</param>
        /// <param name="parms">输入参数</param>
        /// <param name="pool">数据池</param>
        public virtual void Execute(IEstObject qn, IEstObject[] qns, object[] parms, IEstPool pool)
        {

        }
    }
}
