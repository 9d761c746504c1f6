/*
 * Builds at run time a delegate of any void event-handler type that packs the event arguments into
 * an object array and forwards them, together with a bound target object, to one given method.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows;

namespace QuariNex.Services.Navigator.Wpf.Common
{
    public static class EventHandlerGenerator
    {
        /// <summary>
        /// The emitted method takes the invoker as a hidden first parameter and is closed over
        /// methodInvoker, so the result matches the event's own signature. For RoutedEventHandler
        /// the parameters become invoker, object, RoutedEventArgs and the array has three slots:
        /// slot 0 stays null, slot 1 holds the sender and slot 2 the event args.
        /// </summary>
        public static Delegate CreateDelegate(Type eventHandlerType, MethodInfo methodToInvoke, object methodInvoker)
        {
            //extract the parameter informations
            MethodInfo eventHandlerInvoke = eventHandlerType.GetMethod("Invoke");
            Type eventHandlerReturnType = eventHandlerInvoke.ReturnParameter.ParameterType;
            if (eventHandlerReturnType != typeof(void))
            {
                throw new ApplicationException("Delegate has a return type. This only supprts event handlers that are void");
            }

            ParameterInfo[] eventHandlerParameters = eventHandlerInvoke.GetParameters();
            Type[] delegateParameters = new Type[eventHandlerParameters.Length + 1];
            delegateParameters[0] = methodInvoker.GetType();
            for (var i = 0; i < eventHandlerParameters.Length; i++)
            {
                delegateParameters[i + 1] = eventHandlerParameters[i].ParameterType;
            }

            //create a dynamic method
            DynamicMethod handler = new DynamicMethod("", null, delegateParameters, typeof(EventHandlerGenerator));

            //emit the il code to create a object array with the values of the parameters of the delegate
            ILGenerator ilgen = handler.GetILGenerator();

            LocalBuilder objectArray = ilgen.DeclareLocal(typeof(object[]));
            ilgen.Emit(OpCodes.Ldc_I4, eventHandlerParameters.Length + 1);
            ilgen.Emit(OpCodes.Newarr, typeof(object));
            ilgen.Emit(OpCodes.Stloc, objectArray);
            for (int i = 1; i < eventHandlerParameters.Length + 1; i++)
            {
                ilgen.Emit(OpCodes.Ldloc, objectArray);
                ilgen.Emit(OpCodes.Ldc_I4, i);
                // Argument 0 is the invoker, so argument i is event parameter i - 1 and lands in
                // slot i.
                ilgen.Emit(OpCodes.Ldarg, i);
                ilgen.Emit(OpCodes.Stelem_Ref);
            }

            //Emit the il codes to call the Handler method:
            //first we move the object array onto the stack
            //then we push the first arg (which represents the concrete handler instance)
            //and then we call the handler method
            ilgen.Emit(OpCodes.Ldloc, objectArray);
            ilgen.Emit(OpCodes.Ldarg_0);
            ilgen.EmitCall(OpCodes.Call, methodToInvoke, null);
            // The call's return value is dropped here, so methodToInvoke must return a value; it
            // receives the array first and the invoker second.
            ilgen.Emit(OpCodes.Pop);
            ilgen.Emit(OpCodes.Ret);

            return handler.CreateDelegate(eventHandlerType, methodInvoker);
        }
    }
}
