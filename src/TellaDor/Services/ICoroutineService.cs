using System.Collections.Generic;

namespace TellaDor.Services
{
    public interface ICoroutineService
    {
        void StartCoroutine(object owner, IEnumerator<float> routine);
    }
}
