using UnityEngine;
using WeChatWASM;

public class EnterGame : MonoBehaviour
{ 
}
