namespace VeltaVik.GarlaTo.Dominio.Repository
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    /// <summary>
    /// A query over loaded rows that reads a member or calls a method of a null object as its
    /// default value, as a query that EF6 turns into SQL does: a projection reading
    /// <c>Obra.Nombre</c> of an order with no site gives null instead of throwing.
    /// </summary>
    internal class ConsultaNulable<T> : IOrderedQueryable<T>, IQueryProvider, IConsultaNulable
    {
        private readonly IQueryable _filas;

        public ConsultaNulable(IQueryable filas, Expression expresion = null)
        {
            _filas = filas;
            Expression = expresion ?? Expression.Constant(this);
        }

        public IQueryable Filas => _filas;
        public System.Type ElementType => typeof(T);
        public Expression Expression { get; }
        public IQueryProvider Provider => this;

        public IEnumerator<T> GetEnumerator()
        {
            return _filas.Provider.CreateQuery<T>(Preparar(Expression)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public IQueryable<E> CreateQuery<E>(Expression expresion) => new ConsultaNulable<E>(_filas, expresion);

        public IQueryable CreateQuery(Expression expresion) =>
            (IQueryable)System.Activator.CreateInstance(typeof(ConsultaNulable<>).MakeGenericType(expresion.Type.GetGenericArguments()[0]), _filas, expresion);

        public E Execute<E>(Expression expresion) => _filas.Provider.Execute<E>(Preparar(expresion));

        public object Execute(Expression expresion) => _filas.Provider.Execute(Preparar(expresion));

        private static Expression Preparar(Expression expresion)
        {
            return new SinNulos().Visit(expresion);
        }

        /// <summary>
        /// Puts the loaded rows in place of each query of this kind that the expression holds, and
        /// guards every member read and method call of an object against null.
        /// </summary>
        private class SinNulos : ExpressionVisitor
        {
            protected override Expression VisitConstant(ConstantExpression node)
            {
                if (!(node.Value is IConsultaNulable consulta))
                    return node;
                return consulta.Expression is ConstantExpression raiz && raiz.Value == consulta
                    ? consulta.Filas.Expression
                    : Visit(consulta.Expression);
            }

            protected override Expression VisitMember(MemberExpression node)
            {
                var objeto = Visit(node.Expression);
                return Proteger(objeto, node.Update(objeto), node.Type);
            }

            protected override Expression VisitMethodCall(MethodCallExpression node)
            {
                var objeto = Visit(node.Object);
                return Proteger(objeto, node.Update(objeto, Visit(node.Arguments)), node.Type);
            }

            private static Expression Proteger(Expression objeto, Expression acceso, System.Type tipo)
            {
                if (objeto == null || objeto.Type.IsValueType || objeto is ConstantExpression || tipo == typeof(void))
                    return acceso;
                return Expression.Condition(Expression.Equal(objeto, Expression.Constant(null, objeto.Type)), Expression.Default(tipo), acceso);
            }
        }
    }

    internal interface IConsultaNulable
    {
        IQueryable Filas { get; }
        Expression Expression { get; }
    }
}
