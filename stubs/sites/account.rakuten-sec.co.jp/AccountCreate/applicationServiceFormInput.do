<!-- 楽天証券 投資に関するご質問のスタンドイン -->
<html><head><title>投資に関するご質問</title></head>
<body>
<form action="/AccountCreate/investmentQuestionFormInput.do" method="post">
<input type="radio" name="accountBean.investPurposes" value="1">安定運用 <input type="radio" name="accountBean.investPurposes" value="2">利回り重視 <input type="radio" name="accountBean.investPurposes" value="3">値上がり益重視 
<input type="radio" name="accountBean.assetRange" value="1">1 <input type="radio" name="accountBean.assetRange" value="2">2 <input type="radio" name="accountBean.assetRange" value="3">3 <input type="radio" name="accountBean.assetRange" value="4">4 
<input type="checkbox" name="accountBean.interest" id="interest_1" value="1">国内株式<input type="checkbox" name="accountBean.interest" id="interest_2" value="2">外国株式<input type="checkbox" name="accountBean.interest" id="interest_3" value="3">投資信託<input type="checkbox" name="accountBean.interest" id="interest_4" value="4">FX
<input type="checkbox" name="accountBean.investExp" id="investExp_1" value="1">なし<input type="checkbox" name="accountBean.investExp" id="investExp_2" value="2">株式<input type="checkbox" name="accountBean.investExp" id="investExp_3" value="3">信用取引<input type="checkbox" name="accountBean.investExp" id="investExp_4" value="4">MMF<input type="checkbox" name="accountBean.investExp" id="investExp_5" value="5">その他の投資信託<input type="checkbox" name="accountBean.investExp" id="investExp_6" value="6">投資信託<input type="checkbox" name="accountBean.investExp" id="investExp_7" value="7">外貨MMF・外貨預金<input type="checkbox" name="accountBean.investExp" id="investExp_8" value="8">外国株式<input type="checkbox" name="accountBean.investExp" id="investExp_9" value="9">先物
<input type="submit" value="次へ">
</form>
</body></html>
