/*
 * Makes scenery semi-transparent while something keeps calling Fade. The request lasts one frame
 * because Update clears it, so callers must repeat it every frame or the alpha climbs back to 1.
 * Shaders switch to m_alphaShader when alpha first drops below 1 and are restored when it returns
 * to 1.
 */
using UnityEngine;

public class FadeIfBlockingBall : MonoBehaviour
{
    public Shader m_alphaShader;
    public float m_targetValue = 0.5f;
    public float m_fadeSpeed = 1.0f;

    float m_fadeValue = 1.0f;
    Shader [] m_originalShader;
    bool m_fadingOut = false;

    Renderer m_renderer;
    Material[] m_materials;

    // Use this for initialization
    void Start()
    {
        m_renderer = renderer;
        m_originalShader = new Shader[m_renderer.materials.Length];
        int i = 0;
        foreach (Material mat in m_renderer.materials)
        {
            m_originalShader[i] = mat.shader;
            i++;
        }

        m_materials = m_renderer.materials;
    }

    // Update is called once per frame
    void Update()
    {
        float lastValue = m_fadeValue;

        if (m_fadingOut)
        {
            // With speed 1 and target 0.5, fading out or back in takes half a second.
            m_fadeValue -= m_fadeSpeed * GameTime.deltaTime;
        }
        else
        {
            m_fadeValue += m_fadeSpeed * GameTime.deltaTime;
        }

        // Clamping to exactly 1.0 at the top is what lets the shader-swap checks below use exact
        // comparisons.
        m_fadeValue = Mathf.Clamp(m_fadeValue, m_targetValue, 1.0f);

        if (lastValue != m_fadeValue)
        {
            // Only the frame that crosses the 1.0 boundary swaps shaders, in either direction.
            if (lastValue == 1.0f && m_fadeValue < 1.0f)
            {
                SetAlphaShaders();
            }

            if (lastValue < 1.0f && m_fadeValue == 1.0f)
            {
                RestoreOriginalShaders();
            }
        }

        Color col = new Color(1.0f, 1.0f, 1.0f, m_fadeValue);
        for (int i = 0; i < m_originalShader.Length; ++i)
        {
            m_materials[i].color = col;
        }

        m_fadingOut = false;
    }

    public void Fade()
    {
        m_fadingOut = true;
    }

    void SetAlphaShaders()
    {
        for (int i = 0; i < m_originalShader.Length; ++i)
        {
            m_materials[i].shader = m_alphaShader;
        }
    }

    void RestoreOriginalShaders()
    {
        for (int i = 0; i < m_originalShader.Length; ++i)
        {
            m_materials[i].shader = m_originalShader[i];
        }
    }
}
