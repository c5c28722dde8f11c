// StrangeIoC stand-in: the instance provider interface.
using System;

namespace strange.framework.api
{
    public interface IInstanceProvider
    {
        T GetInstance<T>();

        object GetInstance(Type key);
    }
}
