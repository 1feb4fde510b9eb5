using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button's onClick call as the inspector sets it: the target's method, with the argument the
/// inspector gives (an object, or the text of a number). Its fields are copied with the object, so
/// a prefab's clone calls its own copy of the target; on wake it adds the call to the button.
/// </summary>
public class OnClick : MonoBehaviour
{
    public Component target;
    public string method;
    public Object objectArgument;
    public string argument;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(Call);
    }

    /// <summary>The argument as the method's parameter, or null for a method without one.</summary>
    public object Argument
    {
        get
        {
            ParameterInfo[] parameters = Method.GetParameters();
            if (parameters.Length == 0)
            {
                return null;
            }
            return objectArgument != null ? objectArgument : System.Convert.ChangeType(argument, parameters[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    MethodInfo Method
    {
        get { return target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance); }
    }

    void Call()
    {
        object value = Argument;
        Method.Invoke(target, value == null ? new object[0] : new[] { value });
    }
}
