<!-- ジョインベスト証券 職業入力のスタンドイン -->
<html><head><title>職業の入力</title></head>
<body>
<form action="OfficeEntry.do" method="post">
<input type="radio" name="office_job_kbn" value="1">会社員 <input type="radio" name="office_job_kbn" value="2">会社役員 <input type="radio" name="office_job_kbn" value="3">公務員 <input type="radio" name="office_job_kbn" value="4">自営業 <input type="radio" name="office_job_kbn" value="5">主婦 <input type="radio" name="office_job_kbn" value="6">学生 <input type="radio" name="office_job_kbn" value="7">無職 
<input type="submit" value="次へ"></form>
</body></html>
