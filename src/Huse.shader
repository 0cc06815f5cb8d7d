Shader "Hidden/Huse"
{
	Properties
	{
		_BlurOffsets ("Blur offsets", Vector) = (4, 4, 0, 0)
	}
	SubShader
	{
		Pass
		{
			ZTest Always Cull Off ZWrite Off
			CGPROGRAM
			#pragma vertex vert_img
			#pragma fragment frag
			#include "UnityCG.cginc"
			sampler2D _MainTex;
			float4 _MainTex_TexelSize, _BlurOffsets;

			fixed4 frag(v2f_img i) : SV_Target
			{
				float2 d = _BlurOffsets.xy * _MainTex_TexelSize.xy;
				return (tex2D(_MainTex, i.uv - d) + tex2D(_MainTex, i.uv) + tex2D(_MainTex, i.uv + d)) / 3;
			}
			ENDCG
		}
	}
}
