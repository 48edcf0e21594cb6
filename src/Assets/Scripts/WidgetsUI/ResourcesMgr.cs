/*
 * Loads a resource by path in the background and hands the result to a callback once loading
 * finishes. LoadSyn starts the asynchronous request and a coroutine that waits for it, then passes
 * the asset cast to GameObject: null if it is another type, or the prefab kept from an earlier
 * load if no asset was found.
 */
using System;
using System.Collections;
using UnityEngine;

namespace TUTU
{
	public class ResourcesMgr : MonoBehaviour
	{
		public delegate void ArgCallback(object args);

		private ResourceRequest m_request;

		private bool m_Loaded;

		private GameObject m_Prefab;

		private ArgCallback m_ArgCallBack;

		private void Awake()
		{
		}

		private void OnDestroy()
		{
		}

		private void Start()
		{
		}

		public void LoadSyn(string _path, ArgCallback _call)
		{
			ResourceRequest request = Resources.LoadAsync(_path);
			m_ArgCallBack = _call;
			m_Loaded = false;
			StartCoroutine(loadCheck(request, _call));
		}

		private void LoadSucessed()
		{
			if (m_request != null && (m_request.asset != (UnityEngine.Object)null))
			{
				m_Prefab = m_request.asset as GameObject;
			}
			if (m_ArgCallBack != null)
			{
				m_ArgCallBack(m_Prefab);
			}
		}

		private IEnumerator loadCheck(ResourceRequest _request, ArgCallback _call)
		{
			// Checks once per frame until Unity reports the request complete.
			while (!_request.isDone)
			{
				yield return null;
			}
			if (_request != null && (_request.asset != (UnityEngine.Object)null))
			{
				m_Prefab = _request.asset as GameObject;
			}
			if (_call != null)
			{
				_call(m_Prefab);
			}
		}
	}
}
