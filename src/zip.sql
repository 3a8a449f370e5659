-- 우편번호(동 이름 검색) 자료: DBZIP이 zip.mdb의 Post 표에서 동 이름으로 찾는다.
-- zip.mdb가 없으면 프로그램이 이 파일을 한 문장씩 실행하여 만든다. Zip은 여섯 자리 숫자이다.
CREATE TABLE Post (
    Zip TEXT,
    Sido TEXT,
    Gugun TEXT,
    Dong TEXT,
    Lee TEXT,
    Detail TEXT,
    Bunji TEXT
);

INSERT INTO Post (Zip, Sido, Gugun, Dong, Lee, Detail, Bunji) VALUES ('135010', '서울', '강남구', '논현동', '', '', '');
INSERT INTO Post (Zip, Sido, Gugun, Dong, Lee, Detail, Bunji) VALUES ('135080', '서울', '강남구', '역삼동', '', '', '');
INSERT INTO Post (Zip, Sido, Gugun, Dong, Lee, Detail, Bunji) VALUES ('135090', '서울', '강남구', '삼성동', '', '', '');
INSERT INTO Post (Zip, Sido, Gugun, Dong, Lee, Detail, Bunji) VALUES ('135100', '서울', '강남구', '청담동', '', '', '');
INSERT INTO Post (Zip, Sido, Gugun, Dong, Lee, Detail, Bunji) VALUES ('135110', '서울', '강남구', '압구정동', '', '', '');
INSERT INTO Post (Zip, Sido, Gugun, Dong, Lee, Detail, Bunji) VALUES ('135120', '서울', '강남구', '신사동', '', '', '');
INSERT INTO Post (Zip, Sido, Gugun, Dong, Lee, Detail, Bunji) VALUES ('135280', '서울', '강남구', '대치동', '', '', '');
INSERT INTO Post (Zip, Sido, Gugun, Dong, Lee, Detail, Bunji) VALUES ('137040', '서울', '서초구', '반포동', '', '', '');
INSERT INTO Post (Zip, Sido, Gugun, Dong, Lee, Detail, Bunji) VALUES ('137070', '서울', '서초구', '서초동', '', '', '');
INSERT INTO Post (Zip, Sido, Gugun, Dong, Lee, Detail, Bunji) VALUES ('150010', '서울', '영등포구', '여의도동', '', '', '');
